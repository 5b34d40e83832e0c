/*
 * Holds static geometry helpers that take angles in degrees: intersection counting and circle
 * points in the XZ plane, 2D rotation about a pivot, and the angle between two 3D vectors.
 */
using UnityEngine;using System.Collections;
public class MathFormula{
    #region 解二元二次
    /// <summary>
    /// Counts where the infinite line through point1 and point2 meets the circle in XZ, ignoring y,
    /// from the sign of the quadratic's discriminant; coincident points give 0. Example: centre at
    /// origin, radius 1, points (-2,0,0) and (2,0,0) give A=16, B=-16, C=3, det=64, so 2.
    /// </summary>
    public static int FindLineCircleIntersections(Vector3 cPoint, float radius,Vector3 point1, Vector3 point2){float dx = point2.x - point1.x;float dy = point2.z - point1.z;float A = dx * dx + dy * dy;float B = 2 * (dx * (point1.x - cPoint.x) + dy * (point1.z - cPoint.z));float C = (point1.x - cPoint.x) * (point1.x - cPoint.x) + (point1.z - cPoint.z) * (point1.z - cPoint.z) - radius * radius;float det = B * B - 4 * A * C;if ((A <= 0.0000001f) || (det < 0)){return 0;}else if (det == 0){return 1;}else{return 2;}}
    #endregion
    #region 取得兩個Vector3之間的角度
    /// <summary>
    /// The result is in degrees, from 0 to 180. The dot product is clamped to -1..1, so a rounding
    /// error past 1 gives 0 and not NaN.
    /// </summary>
    public static float GetTwoVectorAngle(Vector3 A,Vector3 B){
        // A zero vector stays zero after Normalize, so the dot product is 0 and the result is 90.
        A.Normalize();
        B.Normalize();
        float tRadian = Mathf.Acos(Mathf.Clamp(Vector3.Dot(A, B), -1f, 1f));
        float tAngle =  tRadian * 180f / Mathf.PI;
        return tAngle;
    }
    #endregion
    #region 旋轉向量圓心
    /// <summary>
    /// Rotates counterclockwise about refPoint: (2,1) about (1,1) by 90 becomes (1,2).
    /// </summary>
    public static Vector2 RotatingCoordinate(Vector2 beRotatePoint, Vector2 refPoint, float angle){
        Vector2 result = Vector2.zero;angle = angle * Mathf.PI / 180f;beRotatePoint = beRotatePoint - refPoint;result.x = Mathf.Cos(angle) * beRotatePoint.x - Mathf.Sin(angle) * beRotatePoint.y;result.y = Mathf.Sin(angle) * beRotatePoint.x + Mathf.Cos(angle) * beRotatePoint.y;result = result + refPoint;return result;}
    #endregion
    #region 利用角度及半徑求出XZ坐標
    /// <summary>
    /// Angle 0 points along +x and 90 along +z; y is taken from cPoint.
    /// </summary>
    public static Vector3 GetPositionByAngle(Vector3 cPoint, float radius, float angle){angle = angle * Mathf.PI / 180f;Vector3 result = Vector3.zero;result.x = radius * Mathf.Cos(angle);result.y = 0f;result.z = radius * Mathf.Sin(angle);
        result += cPoint;return result;}
    #endregion
}
