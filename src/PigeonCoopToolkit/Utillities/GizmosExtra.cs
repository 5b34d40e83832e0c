/*
 * Gizmo helpers that draw a circle from line segments and an arrow with a two-line head, plus a
 * serializable float interval with an inclusive test.
 */
using System;
using UnityEngine;

namespace PigeonCoopToolkit.Utillities
{
    public static class GizmosExtra
    {
        public static void GizmosDrawCircle( Vector3 position, Vector3 up, float size, int divisions )
        {
            // For up = (0,1,0) and size 2, the first spoke is (0,0,2). Each step turns it
            // 360/divisions degrees about up, so divisions 4 draws four 90-degree chords and
            // divisions 0 draws nothing.
            Vector3 _direction = Quaternion.Euler( 90.0f, 0.0f, 0.0f ) * ( up * size );

            for ( int i = 0; i < divisions; i++ )
            {
                Vector3 _directionFar = Quaternion.AngleAxis( 360.0f / divisions, up ) * _direction;

                Gizmos.DrawLine( position + _direction, position + _directionFar );
                _direction = _directionFar;
            }
        }

        public static void GizmosDrawArrow( Vector3 from, Vector3 to, float arrowSize )
        {
            Gizmos.DrawLine( from, to );

            Vector3 _startCapDirection = to - from;

            _startCapDirection = _startCapDirection.normalized * arrowSize;

            // The head lines turn about the Z axis only. From (0,0,0) to (2,0,0) with size 0.5,
            // they end at about (1.65, ±0.35, 0).
            Gizmos.DrawLine( to, to - Quaternion.Euler( 0.0f, 0.0f, 45.0f ) * _startCapDirection );
            Gizmos.DrawLine( to, to - Quaternion.Euler( 0.0f, 0.0f, -45.0f ) * _startCapDirection );
        }
    }

    [Serializable]
    public class Range
    {
        public float Min;
        public float Max;

        public Range()
        {
        }

        public bool WithinRange( float value )
        {
            // Both bounds count as inside, and if Min exceeds Max no value passes.
            return ( Min <= value ) && ( Max >= value );
        }
    }
}
