/*
 * Serializable animation action type that adds no members to AMAction.
 */
using UnityEngine;

[System.Serializable]
public class AMAnimationAction: AMAction
{

}
