/*
 * Serializable animation track type that adds no members beyond AMTrack.
 */
using UnityEngine;

[System.Serializable]
public class AMAnimationTrack : AMTrack
{
}
