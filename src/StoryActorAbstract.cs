using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An actor of the table-driven story: what every actor does (side, entrance and exit, speaking
/// and standby look); the actor class decides expression, dynamic and brightness.
/// </summary>
public abstract class StoryActorAbstract : MonoBehaviour
{
    /// <summary>
    /// Seconds an entrance or exit takes.
    /// </summary>
    private const float ADMISSION_TIME = 0.3f;
    /// <summary>
    /// The tint of a standby (not speaking) actor.
    /// </summary>
    private static readonly Color STANDBY_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);

    protected Animator animator;
    private GameObject m_moodRoot;
    private ActorDetail m_detail;
    private RoleInfoData m_infoSetting;

    /// <summary>
    /// The line's detail; setting it also looks up the actor's role setting.
    /// </summary>
    protected ActorDetail Detail
    {
        get { return m_detail; }
        set
        {
            m_detail = value;
            m_infoSetting = RPSUtility.Logic.GetRoleInfoData(value.RoleID);
        }
    }

    protected RoleInfoData InfoSetting
    {
        get { return m_infoSetting; }
    }

    public abstract void ShowActor(ActorDetail iDetail, Action admissionEndFunc);

    protected abstract void SetExpression(StoryEnum.eExpression expression);

    protected abstract void SetBrightness(StoryEnum.eBrightness ieBrightness);

    protected virtual void Init()
    {
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        if (animator == null)
        {
            animator = gameObject.AddComponent<Animator>();
        }
    }

    /// <summary>
    /// Actors on the right are mirrored so that both sides face the middle.
    /// </summary>
    protected virtual void SetDirect(StoryEnum.eDirect ieDirect)
    {
        Vector3 _scale = transform.localScale;
        _scale.x = Mathf.Abs(_scale.x) * (ieDirect == StoryEnum.eDirect.Right ? -1f : 1f);
        transform.localScale = _scale;
    }

    protected void SetMoodRoot(GameObject iMoodRoot)
    {
        m_moodRoot = iMoodRoot;
    }

    /// <summary>
    /// Entrance (iIsExit false) or exit (true); the exit hides the actor at its end.
    /// iAdmissionEndFunc runs when it is over.
    /// </summary>
    protected IEnumerator SetAdmission(Action iAdmissionEndFunc, bool iIsExit)
    {
        yield return new WaitForSeconds(ADMISSION_TIME);
        if (iIsExit)
        {
            gameObject.SetActive(false);
        }
        if (iAdmissionEndFunc != null)
        {
            iAdmissionEndFunc();
        }
    }

    public void ActorExit(Action iExitEndFunc)
    {
        StartCoroutine(SetAdmission(iExitEndFunc, true));
    }

    public void SetActorState_Speaking()
    {
        SetColor(Color.white);
    }

    public void SetActorState_StandBy()
    {
        SetColor(STANDBY_COLOR);
    }

    private void SetColor(Color iColor)
    {
        foreach (Image _image in GetComponentsInChildren<Image>(true))
        {
            // The mood icons keep their own colour.
            if (m_moodRoot != null && _image.transform.IsChildOf(m_moodRoot.transform))
            {
                continue;
            }
            _image.color = iColor;
        }
    }
}
