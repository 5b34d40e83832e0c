/*
 * Serializable animation key type that adds no members beyond AMKey.
 */
using UnityEngine;

[System.Serializable]
public class AMAnimationKey : AMKey
{
}
