/*
 * Plays a message popup that flies a ball effect and a buff icon to target positions, then reports
 * back and destroys itself. Awake fills missing references from named children, and it clones the
 * ball and buff templates so the templates stay in place as reset anchors. PlayEffect sets the
 * text, loads the buff icon and starts the Animator. After WaitForMove seconds it calls
 * MoveToTarget, which moves both objects with iTween. When the ball's move ends, OnMoveFinished is
 * invoked and the object is destroyed DestroyTime seconds later; with the defaults that is about 4
 * s after PlayEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class Cobattle_Message_Effect : SubUIBase
{
    public GameObject messageObj;

    public GameObject def_effect_object;
    public GameObject effect_object;
    public GameObject effect_move_to_target;

    public GameObject def_buff_object;
    public GameObject buff_object;
    public GameObject buff_move_to_target;

	void Awake ()
	{
		if(def_effect_object == null)
	    {
	        def_effect_object = GetGO("BallCopy");
	    }
        if (effect_object == null)
        {
            // The clone is what moves; the template's position is used to reset the clone after
            // its flight.
            effect_object = GameObject.Instantiate(def_effect_object, GetGO("BallEfRoot").transform);
        }

        if (def_buff_object == null)
        {
            def_buff_object = GetGO("BuffCopy");
        }
        if (buff_object == null)
        {
            buff_object = GameObject.Instantiate(def_buff_object, GetGO("BuffRoot").transform);
        }
        if (messageObj == null)
        {
            messageObj = GetGO("Text01");
        }
    }

    //播放提示
    public void PlayEffect(string message, string buffIcon , Action<GameObject> finishCallback)
    {
        // Replaces any earlier callback; only the last one set is invoked when the ball lands.
        OnMoveFinished = finishCallback;
        ExtendFunction.SetText(messageObj,message);
        // The icon is parented under the buff object's "Pic" child when the prefab arrives, and
        // the buff object is shown at that point.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(buffIcon, (GameObject iCreatePrefabGObj) =>
        {
            GameObject icon = GetGO(buff_object.transform,"Pic");
            Utility.AddChild(iCreatePrefabGObj, icon);
            buff_object.SetActive(true);
        });

        // Recreates the ball clone under the template's parent if it is missing.
        if (effect_object == null)
        {
            effect_object = GameObject.Instantiate(def_effect_object, def_effect_object.transform.parent);
        }
        effect_object.SetActive(true);
        StartCoroutine(DelayPlay(WaitForMove, MoveToTarget));

        Animator anim = GetComponent<Animator>();
        anim.SetBool("AttackM", true);
    }

    IEnumerator DelayPlay(float delay, Action nextAction)
    {
        yield return new WaitForSeconds(delay);
        if (nextAction != null)
        {
            nextAction();
        }
    }

    /// <summary>
    /// The ball follows a three-point arc. Its middle point lies halfway along the x offset from
    /// the template to the target, one unit above the target's height. For example, with the ball
    /// and template at x 0 and the target at (4, 2), the middle point is (2, 3). The buff icon
    /// moves in a straight line to its own target over the same MoveTime.
    /// </summary>
    public void MoveToTarget()
    {
        if (def_effect_object != null)
        {
            Vector3 target = effect_move_to_target.transform.position - def_effect_object.transform.position;
            Vector3 effectPos = effect_object.transform.position;
            List<Vector3> path = new List<Vector3>();
            path.Add(new Vector3(effectPos.x,effectPos.y,effectPos.z));
            path.Add(new Vector3(effectPos.x + target.x * 0.5f, effect_move_to_target.transform.position.y + 1, effectPos.z));
            path.Add(new Vector3(effect_move_to_target.transform.position.x, effect_move_to_target.transform.position.y, effect_move_to_target.transform.position.z));
            iTween.MoveTo(effect_object, iTween.Hash("path", path.ToArray(), "time", MoveTime,"easetype", iTween.EaseType.easeInOutCubic));

            // Completion is timed by a coroutine with the same duration, not by an iTween
            // callback.
            StartCoroutine(DelayPlay(MoveTime, OnEffectMoveFinished));
        }

        if (buff_object != null)
        {
            buff_object.SetActive(true);
            Vector3 buffPos = buff_object.transform.position;
            List<Vector3> path = new List<Vector3>();
            path.Add(new Vector3(buffPos.x, buffPos.y, buffPos.z));
            path.Add(new Vector3(buff_move_to_target.transform.position.x, buff_move_to_target.transform.position.y, buff_move_to_target.transform.position.z));
            effect_object.SetActive(true);
            iTween.MoveTo(buff_object, iTween.Hash("path", path.ToArray(), "time", MoveTime, "easetype", iTween.EaseType.easeInOutCubic, "oncompletetarget", this.gameObject,"oncomplete", "OnBuffMoveFinished"));
        }
    }

    /// <summary>
    /// Puts the ball back at the template position and hides it, then passes this object to the
    /// stored callback and schedules destruction.
    /// </summary>
    private void OnEffectMoveFinished()
    {
        effect_object.transform.position = def_effect_object.transform.position;
        effect_object.SetActive(false);

        if (OnMoveFinished != null)
        {
            OnMoveFinished(this.gameObject);
        }

        StartCoroutine(DelayPlay(DestroyTime, ()=> {
            Destroy(this.gameObject);
        }));
    }

    private void OnBuffMoveFinished()
    {
        Debug.Log("OnBuffMoveFinished");
    }

    /// <summary>
    /// Delays in seconds used with WaitForSeconds: the wait before moving, the flight time, and the
    /// wait before destruction.
    /// </summary>
    public float WaitForMove = 1f;

    public float MoveTime = 1f;

    public float DestroyTime = 2f;

    public Action<GameObject> OnMoveFinished;

    public void SetText(string _message)
    {
        if (messageObj == null)
        {
            messageObj = GetGO("Text01");
        }

        if (messageObj != null)
        {
            ExtendFunction.SetText(messageObj,_message);
        }
     }
}
