/*
 * Adds no overrides, so all behavior comes from ActorDoEffect unchanged.
 */
using UnityEngine;

internal class GlobalFightCastEffect : ActorDoEffect
{


   
}
