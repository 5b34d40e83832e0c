/*
 * Plays fade animations on this object's Animator, and on Start fills two child text labels with
 * region and area/section names from BattleMapSystem.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleFadeCtrl : MonoBehaviour
{
	private Animator FaderCtrl;
	private Text SceneName_Text_01;
	private Text SceneName_Text_02;

    void Start()
    {
        FaderCtrl = GetComponent<Animator>();

        SceneName_Text_01 = transform.Find("SceneName_Text_01").gameObject.GetComponent<Text>();
        SceneName_Text_01.text = Singleton<BattleMapSystem>.Ins.GetRegionName(); 
        SceneName_Text_02 = transform.Find("SceneName_Text_02").gameObject.GetComponent<Text>();
        SceneName_Text_02.text = Singleton<BattleMapSystem>.Ins.GetAreaAndSectionName();

    }

	public void FadeIn()
	{
		// FaderCtrl is assigned only in Start, so a fade requested before Start runs does nothing.
		if (FaderCtrl != null)
		{
			// A zero duration switches straight to the state without blending.
			FaderCtrl.CrossFade("FadeIn", 0f);
		}
	}

	public void FadeOut()
	{
		if (FaderCtrl != null)
		{
			FaderCtrl.CrossFade("FadeOut", 0f);
		}
	}
}
