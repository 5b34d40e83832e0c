/*
 * Keyframe that stores one rotation as a quaternion and exposes it both as Euler angles and as a
 * raw four-component vector; each setter reports whether the stored value changed, and CreateClone
 * copies the key into a new ScriptableObject instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AMRotationKey : AMKey
{
    public Quaternion rotation = new Quaternion();

    public AMRotationKey()
    {

    }

    public bool setRotation(Vector3 rotation)
    {
        if (this.rotation != Quaternion.Euler(rotation))
        {
            this.rotation = Quaternion.Euler(rotation);
            return true;
        }

        return false;
    }

    public Vector3 getRotation()
    {
        // Reads back through Unity's eulerAngles, which need not match the angles given to
        // setRotation; a negative angle, for example, comes back within 0 to 360.
        return rotation.eulerAngles;
    }

    public bool setRotationQuaternion(Vector4 rotation)
    {
        Quaternion q = new Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);

        if (this.rotation != q)
        {
            this.rotation = q;
            return true;
        }

        return false;
    }

    public Vector4 getRotationQuaternion()
    {
        return new Vector4(rotation.x, rotation.y, rotation.z, rotation.w);
    }

    public override AMKey CreateClone()
    {
        AMRotationKey clone = ScriptableObject.CreateInstance<AMRotationKey>();
        clone.frame = frame;
        clone.rotation = rotation;
        clone.easeType = easeType;
        clone.customEase = new List<float>(customEase);
        return clone;
    }
}
