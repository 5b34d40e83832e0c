/*
 * Shows one role's name, level, stars and job badge over a drag pad that turns the role's model.
 * Awake finds the children by name and attaches the star, rotate and icon components the other
 * methods use, so it must run before OnSettingInfo or SetModel. SetAllGameObjectMask hides the
 * labels, stars and pad, and OnSettingInfo shows them again.
 */
using UnityEngine;
using UnityEngine.UI;
using UISpace;

public class Home_Role : SubUIBase
{

    Text m_name;

    Text m_Lv;

    GameObject m_star;

    GameObject m_dragPad;

    SimpleIcon m_icon_Job;

    void Awake()
    {
        m_name = GetGO(transform, "Name_Text").GetComponent<Text>();
        m_Lv = GetGO(transform, "Lv_Text").GetComponent<Text>();
        m_star = GetGO(transform, "Starall");
        m_star.AddComponent<StarAll>();
        m_dragPad = GetGO(transform, "DragPad");
        m_dragPad.AddComponent<ModelRotateComponent>();
        m_icon_Job = GetGO("Root_JobIcon").AddComponent<SimpleIcon>();
    }

    void SetRoleName(string iName)
    {
        m_name.text = iName;
        m_name.gameObject.SetActive(true);
        m_dragPad.SetActive(true);
    }

    void SetRoleLv(string iLv)
    {
        m_Lv.text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iLv);
        m_Lv.gameObject.SetActive(true);
    }

    void SetStars(int iStarNum)
    {
        if (m_star == null)
        {
            return;
        }
        if (m_star.GetComponent<StarAll>() == null)
        {
            return;
        }
        m_star.SetActive(true);
        m_star.GetComponent<StarAll>().SetStars(iStarNum);
    }

    public void OnSettingInfo(RoleMain iRole)
    {
        SetRoleName(iRole.Name3D_byQuality);
        SetRoleLv(iRole.Level.ToString());
        SetStars(iRole.StarLv);
        m_icon_Job.SetIcon(Utility.GetJobBadgeAssetID(iRole));
    }

    public void SetAllGameObjectMask()
    {
        m_name.gameObject.SetActive(false);
        m_Lv.gameObject.SetActive(false);
        m_star.SetActive(false);
        m_dragPad.SetActive(false);
    }

    /// <summary>
    /// Points the pad's rotator at the model. If the model has an Animator, releasing the pointer
    /// plays Victory when that state exists, then list index 1, StandbyNormal; GetorAddComponent
    /// keeps one PointerUpEvent on the pad across calls.
    /// </summary>
    public void SetModel(GameObject iModel)
    {
        m_dragPad.GetComponent<ModelRotateComponent>().SetRotateModel(iModel, 10f);
        Animator _roleAnima = iModel.GetComponent<Animator>();
        if (_roleAnima)
        {
            AnimatorController _animaPlayer = new AnimatorController(_roleAnima, new string[] { "Victory","StandbyNormal" });
            m_dragPad.GetorAddComponent<PointerUpEvent>().SetPointerUpEvent(() =>
            {
                if (_roleAnima.HasState(0, Animator.StringToHash("Victory")))
                {
                    _animaPlayer.PlayCantDoubleHit(0, () =>
                    {
                        _animaPlayer.PlayListOf(1);
                    });
                }
            });
        }
    }
}
