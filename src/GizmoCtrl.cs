/*
 * Draws the gizmo icon named by IconName at this object's position while selected.
 */
using UnityEngine;

public class GizmoCtrl : MonoBehaviour
{
    public enum DrawGizmoType
    {
        cube = 0,
        sphere = 1,
        icon = 2
    }

    public string IconName = string.Empty;

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawIcon(transform.position, IconName, false);
    }
}
