/*
 * Each frame, points this object's forward axis at the target transform.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        transform.LookAt(target);
    }
}
