/*
 * Keeps a track of dialog keys and turns them into AMDialogAction spans for playback and editor
 * preview. SetTrackObj must run first: it parents the chosen dialog prefab under the take's canvas
 * and finds the dialog text, speaker objects and name labels. addKey reads those UI objects and
 * previewFrame writes to them. addKey seeds a key from the current UI, updateCache rebuilds the
 * sorted action cache, and previewFrame shows whichever span covers a frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/*
 * Specialized track that stores dialog keys and drives the dialog box UI.
 */
[System.Serializable]
public class AMDialogTrack : AMTrack
{
	[SerializeField]
	private GameObject m_rootObj_Dialog;

	[SerializeField]
	private Text dialogText;
	public Text DialogText{  
		get{ return dialogText; }  
		set{ dialogText = value; }  
	}   

	[SerializeField]
	private GameObject speakAspr;
	public GameObject SpeakAspr{ 
		get{ return speakAspr; }  
		set{ if (value != speakAspr){ speakAspr = value; } }  
	}   

	[SerializeField]
	private Text nameAText;
	public Text NameAText{  
		get{ return nameAText; }  
		set{ nameAText = value; }  
	}   

	[SerializeField]
	private GameObject speakBspr;
	public GameObject SpeakBspr{ 
		get{ return speakBspr; }  
		set{ if (value != speakBspr){ speakBspr = value; } }  
	}   

	[SerializeField]
	private Text nameBText;
	public Text NameBText{  
		get{ return nameBText; }  
		set{ nameBText = value; }  
	}   

	public string[] speak = new string[]{ "Speaker A", "Speaker B" };

	public override string getTrackType()
	{
		return "Dialog";
	}

	public void addKey(int _frame)
	{
		// Only one key may exist per frame, so adding at a frame that already has a key does
		// nothing. Every key must be an AMDialogKey, or the cast in this loop throws.
		foreach(AMDialogKey _key in keys)
		{
			if(_key.frame == _frame)
			{
				return;
			}
		}
		AMDialogKey newKey = ScriptableObject.CreateInstance<AMDialogKey>();
		newKey.frame = _frame;
		// The new key starts from whatever the dialog UI currently shows, so dialogText and both
		// name labels must already be assigned.
		newKey.content = dialogText.text;
		newKey.style = dialogText.fontStyle;
		newKey.speakerA = nameAText.text;
		newKey.speakerB = nameBText.text;
		newKey.anchor = dialogText.alignment;
		keys.Add( newKey );
		updateCache();
	}
	
	public override void updateCache()
	{
		// Keys are sorted first so that keys[i + 1] is always the next key in time.
		sortKeys();
		destroyCache();
		cache = new List<AMAction>();
		for(int i = 0; i < keys.Count; i++)
		{
			AMDialogAction action = ScriptableObject.CreateInstance<AMDialogAction>();
			action.startFrame = keys[i].frame;
			if(keys.Count > i + 1)
			{
				// Each span ends one frame before the next key: keys at 10, 30 and 50 give spans
				// 10 to 29, 30 to 49 and 50 to 50.
				action.endFrame = keys[i + 1].frame - 1;
			}
			else
			{
				action.endFrame = keys[i].frame;
			}
			AMDialogKey _key = keys[i] as AMDialogKey;
			action.fontSize = _key.fontSize;
			action.content = _key.content;
			action.style = _key.style;
			action.color = _key.NameColor; // temporally use for dialog A,B textstyle
			action.anchor = _key.anchor;
			action.isAspeak = _key.isAspeak;
			action.isBspeak = _key.isBspeak;
			action.speakerA = _key.speakerA;
			action.speakerB = _key.speakerB; 
			action.obj = (objforJson.obj) as GameObject;
            action.isActive = _key.isActive;
            action.isStartBlock = _key.isStartBlock;
			cache.Add(action);
		}
		base.updateCache();
	}
	
	public override void previewFrame(float frame, AMTrack extraTrack = null)
	{
		if(! dialogText )
		{
			return;
		}
		foreach(AMDialogAction action in cache)
		{
			// Span bounds are inclusive. If no span covers the frame, the UI keeps its previous
			// state.
			if(frame >= action.startFrame && frame <= action.endFrame)
			{
				dialogText.text = action.content;
				dialogText.fontSize = action.fontSize;
				dialogText.alignment = action.anchor;
                SetText(dialogText, action);

                SetText(NameAText, action);
                NameAText.text = action.speakerA;
                SpeakAspr.SetActive (action.isAspeak);

                SpeakBspr.SetActive (action.isBspeak);
                NameBText.text = action.speakerB;
				SetText(NameBText, action);
				dialogText.name = dialogText.name;
				NameAText.name = NameAText.name;
				NameBText.name = NameBText.name;
                if (m_rootObj_Dialog) {
                    m_rootObj_Dialog.SetActive(action.isActive);
                }
			}
		}
	}

	private void SetText(Text text, AMDialogAction action)
	{
		text.fontStyle = action.style;
		text.color = action.color;
		// Moves each label back to its parent's origin.
		text.rectTransform.localPosition = Vector3.zero;
	}
		
	public override JSONInit getJSONInit()
	{
		// No JSON init is written when there is no bound object or no keys.
		if(!objforJson.obj || keys.Count <= 0)
		{
			return null;
		}
		else
		{
			return new JSONInit()
			{
				type = "Dialog",
				Asset = objforJson.obj.name
			};
		}
	}

	public override void SetTrackObj(ObjectForJson iObjforJson){
		try
		{
			GameObject _screenObj = iObjforJson.obj as GameObject;
			// Parenting with worldPositionStays set to false keeps the prefab's local layout. The
			// dialog is then placed 100 units along z from the take's UI camera position.
			_screenObj.transform.SetParent(parentTake.canvas.transform,false);
			_screenObj.transform.position = new Vector3(parentTake.uiCameraPosition.x,parentTake.uiCameraPosition.y,parentTake.uiCameraPosition.z+ 100f);
			// Expects the children root/DialogSpr/DialogText, root/speakerASpr/speakerAName and
			// root/speakerBSpr/speakerBName; any missing child throws inside the try.
			m_rootObj_Dialog = _screenObj.transform.Find("root").gameObject;
			var dialogSpr = m_rootObj_Dialog.transform.Find("DialogSpr");
			this.DialogText = dialogSpr.Find("DialogText").GetComponent<Text>();

			this.SpeakAspr = m_rootObj_Dialog.transform.Find("speakerASpr").gameObject;
			this.NameAText = this.SpeakAspr.transform.Find("speakerAName").GetComponent<Text>();

			this.SpeakBspr = m_rootObj_Dialog.transform.Find("speakerBSpr").gameObject;
			this.NameBText =  this.SpeakBspr.transform.Find("speakerBName").GetComponent<Text>();
			base.SetTrackObj(iObjforJson);

		}
		catch
		{
			// On failure the error is logged and not rethrown. base.SetTrackObj is skipped, while
			// any references assigned before the failure stay set.
			Debug.LogError("選擇的物件不符合對話框的規則,請檢查prefab.");
		}

	}

}
