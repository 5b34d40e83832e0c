/*
 * A track that attaches a dialog prefab under the take's canvas and looks up its dialog text, two
 * speaker panels and their name labels. Its cache holds no actions, and previewing a frame changes
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AMFixRoleDialogTrack : AMTrack
{
	public Text m_dialogText;
    public Text m_nameAText;
    public Text m_nameBText;
    public GameObject m_speakAspr;
    public GameObject m_speakBspr;

	public override string getTrackType () {
		return "FixRoleDialog";
	}

	/// <summary>
	/// The prefab needs the children DialogSpr/DialogText, speakerASpr/speakerAName and
	/// speakerBSpr/speakerBName. A missing child makes the next access throw, and the catch logs an
	/// error instead of registering the object with the base track.
	/// </summary>
	public override void SetTrackObj(ObjectForJson iObjforJson)
	{
		try
		{
			GameObject obj = (GameObject)iObjforJson.obj;
            obj.transform.SetParent(parentTake.canvas.transform, false);
            // Places the object 100 units along z beyond the take's UI camera position.
            obj.transform.position = new Vector3(parentTake.uiCameraPosition.x,parentTake.uiCameraPosition.y,parentTake.uiCameraPosition.z+100);
            Transform dialogTran = obj.transform.Find("DialogSpr");
            m_dialogText = dialogTran.Find("DialogText").GetComponent<Text>();
            m_speakAspr = obj.transform.Find("speakerASpr").gameObject;
            m_nameAText = m_speakAspr.transform.Find("speakerAName").GetComponent<Text>();
            m_speakBspr = obj.transform.Find("speakerBSpr").gameObject;
            m_nameBText = m_speakBspr.transform.Find("speakerBName").GetComponent<Text>();
			base.SetTrackObj (iObjforJson);
		}
		catch
		{
			Debug.LogError("選擇的物件不符合對話框的規則,請檢查prefab.");
		}
    }

	public override void updateCache () {
		sortKeys();
		destroyCache();
		// Unlike the material track, no actions are built from the keys here, so the rebuilt cache
		// stays empty.
		cache = new List<AMAction>();
		base.updateCache();
	}

	public override void previewFrame(float frame,AMTrack extraTrack = null) {
	}

	public void addKey(int iInsertframe)
    {
        bool iIsSame = false;
        foreach (AMKey mKey in keys)
        {
            if (mKey.frame == iInsertframe)
            {
                iIsSame = true;
                break;
            }
        }
        if (iIsSame)
            return;
    }
}
