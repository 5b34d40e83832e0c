/*
 * Holds inspector-set mesh and skinned mesh renderer arrays, null by default.
 */
using UnityEngine;

public class ActorMaterial : MonoBehaviour {
    public MeshRenderer[] actorMeshRender = null;
    public SkinnedMeshRenderer[] actorSkinnedMeshRender = null;
}
