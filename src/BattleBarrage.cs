/*
 * Scrolling text banner for an actor's current skill: Init fills and positions the label, Update
 * slides the object left each frame, and the object destroys itself after ten seconds.
 */
using UnityEngine;

public class BattleBarrage : MonoBehaviour
{
    public UnityEngine.UI.Text BarrageText;
    GameObject mBarrage;

    public void Init(Actor iActor)
    {
        if (BarrageText == null)
        {
            Destroy(this.gameObject);
            return;
        }
        this.transform.localPosition = new Vector3(0, 0, 0);
        mBarrage = this.gameObject;
        SkillData_Catch tSkillData = iActor.GetNowUseSkillData();
        if (tSkillData == null)
        {
            Destroy(this.gameObject);
            return;
        }
        string tName = iActor.GetNowUseSkillData().skillName;
        BarrageText.text = iActor.Name + "-" + tName;
        // Places the label 0.6 screen widths (Screen.width / 2 * 1.2) right of the banner's x, at
        // a random vertical offset.
        BarrageText.gameObject.transform.localPosition = new Vector3(mBarrage.transform.localPosition.x + Screen.width / 2f * 1.2f, Random.Range(120, -200), 0);
        Destroy(gameObject, 10.0f);
    }

    private void Update()
    {
        if (mBarrage)
        {
            mBarrage.transform.localPosition -= new Vector3(200, 0, 0) * Time.deltaTime;
        }
    }
}
