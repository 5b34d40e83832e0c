/*
 * Makes sure the actor has a trigger capsule collider: an existing one is switched to a trigger,
 * otherwise one of radius 0.6 is added. The collider is handed out so movement code can size
 * navigation agents and stop distances.
 */
using UnityEngine;

public class ActorDMGTrigger : MonoBehaviour
{
    public Actor OwnerActor = null;

    CapsuleCollider mCollider = null;

	public void Init(Actor iActor)
	{
		OwnerActor = iActor;
		mCollider = this.gameObject.GetComponent<CapsuleCollider> ();
		if (mCollider == null) {
			if (this.name != "HidenNpc") {
				Debug.LogError (this.name + " : 該角色沒有碰撞請檢察~!!");
			}
			CapsuleCollider col = this.gameObject.AddComponent<CapsuleCollider> ();
			col.isTrigger = true;
			col.radius = 0.6f;
			mCollider = col;
		} else {
			mCollider.isTrigger = true;
		}
	}

    public CapsuleCollider GetCollideSetting()
    {
        return mCollider;
    }
}
