/*
 * Animates the colours of a renderer's shared materials across a take's frames. Setting the object
 * loads its material array and resizes the colour arrays of every key and cached action. addKey
 * copies the materials' current colours into a key, updateCache turns each pair of neighbouring
 * keys into a tween action, and previewFrame writes start, end or eased colours back to the
 * materials. Because these are shared materials, previewing changes them for every object that
 * uses them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AMMaterialTrack : AMTrack {
	[SerializeField]
	private GameObject _obj	= null;

    [SerializeField]
    private Material[] mats;

    public GameObject obj
    {
        get
        {
            return _obj;
        }
        set
        {
            // A real change of object resets state. A non-null object without a renderer returns
            // before the keys and cache are cleared, while any other change clears both, since
            // their colour arrays were sized for the old materials.
            if (value != _obj)
            {
                _obj = value;

                if (value != null)
                {
                    Renderer render = value.GetComponent<Renderer>();
                    if (render == null || render.sharedMaterials == null)
                        return;

                    InitMats();
                }

                keys.Clear();
                cache.Clear();
            }
        }
    }

    void InitMats()
    {
        // The arrays are resized through MatsLength, which reads the materials just assigned here.
        mats = obj.GetComponent<Renderer>().sharedMaterials;
        foreach (AMMaterialKey key in keys)
        {
            key.SetArrayLength(MatsLength);
        }

        foreach (AMMaterialAction action in cache)
        {
            action.SetArrayLength(MatsLength);
        }
    }

    public int MatsLength
    {
        get
        {
            // Loads the materials on first use and reports 0 when none could be loaded.
            if (mats == null)
            {
                InitMats();
                if (mats == null)
                    return 0;
            }

            return mats.Length;
        }
    }

    public Material GetMat(int index)
    {
        return mats[index];
    }

	public override string getTrackType () {
		return "Material";
	}

	public override void SetTrackObj(ObjectForJson iObjforJson)
	{
		obj = iObjforJson.obj as GameObject;
		base.SetTrackObj (iObjforJson);
	}

	public void addKey(int _frame)
	{
		// A key already at this frame is overwritten with the current material colours rather than
		// a duplicate being added.
		foreach(AMMaterialKey key in keys)
		{
			if(key.frame == _frame)
			{
				for (int index=0; index<mats.Length; index++) 
				{
					key.setColor(GetMat(index).color, index);
				}
				updateCache();
				return;
			}
		}
		
		// A new key is sized to the material count, filled from the live material colours, and
		// given linear easing.
		AMMaterialKey newKey = ScriptableObject.CreateInstance<AMMaterialKey>();
		newKey.frame = _frame;
        newKey.SetArrayLength(MatsLength);
        for (int index=0; index<MatsLength; index++)
		{
            newKey.setColor(GetMat(index).color, index);
		}

		newKey.easeType = (int) EaseType.linear;
		keys.Add(newKey);
		updateCache();
	}
    
    public override void updateCache()
    {
        sortKeys();
        destroyCache();
        cache = new List<AMAction>();
        // Action i runs from key i to key i+1. For example, keys at 0, 20 and 50 give actions
        // 0–20, 20–50 and 50–(-1); the last action carries only start colours.
        for (int index = 0; index < keys.Count; index++)
        {
            AMMaterialAction newAction = ScriptableObject.CreateInstance<AMMaterialAction>();
            newAction.startFrame = keys[index].frame;
            newAction.SetArrayLength(MatsLength);

            if (keys.Count > index+1)
            {
                newAction.endFrame = keys[index + 1].frame;
            }
            else
            {
                newAction.endFrame = -1;
            }

            newAction.obj = obj;

            for(int i = 0; i <= MatsLength; i++)
            {
                newAction.SetStartColor(i, ((AMMaterialKey)keys[index]).GetColor(i));

                if (newAction.endFrame != -1)
                {
                    newAction.SetEndColor(i, ((AMMaterialKey)keys[index + 1]).GetColor(i));
                }
            }
            newAction.easeType = ((AMMaterialKey)keys[index]).easeType;
            // The custom ease values are copied into a new list, so later edits to the action's
            // list do not touch the key's.
            newAction.customEase = new List<float>(keys[index].customEase);
            cache.Add(newAction);
        }
        base.updateCache();
    }

    public override void previewFrame(float frame, AMTrack extraTrack = null)
    {
        if (!obj)
            return;

        if (cache.Count > 0)
        {
            // A null first entry means the cached actions were destroyed, so the cache is rebuilt
            // before it is read.
            if (cache[0] == null)
            {
                updateCache();
            }
            
            // Before the first key, or when only one key exists (its action ends at -1), the first
            // key's colours are shown.
            if ((frame <= cache[0].startFrame) ||  ((AMMaterialAction)cache[0]).endFrame == -1)
            {
                for (int i = 0; i < MatsLength; i++)
                {
                    GetMat(i).color = ((AMMaterialAction)cache[0]).GetStartColor(i);
                }
                return;
            }
            else if (frame >= ((AMMaterialAction)cache[cache.Count - 2]).endFrame)
            {
                // This branch runs at or past the last real segment's end. The final action has
                // endFrame -1, so cache[Count-2] is the last tween; with keys 0, 20 and 50 that is
                // 20–50, and frames from 50 onward show its end colours.
                for (int i = 0; i < MatsLength; i++)
                {
                    GetMat(i).color = ((AMMaterialAction)cache[cache.Count - 2]).GetEndColor(i);
                }
                return;
            }
            else
            {
                // Scans for the segment containing the frame. At a shared boundary such as frame
                // 20, the earlier action matches first and its end colours apply, which equal the
                // next key's start colours.
                foreach (AMMaterialAction action in cache)
                {
                    if (frame >= action.startFrame && frame <= action.endFrame)
                    {
                        if (frame == action.startFrame)
                        {
                            for (int i = 0; i < MatsLength; i++)
                            {
                                GetMat(i).color = action.GetStartColor(i);
                            }
                            return;
                        }
                        else if (frame == action.endFrame)
                        {
                            for (int i = 0; i < MatsLength; i++)
                            {
                                GetMat(i).color = action.GetEndColor(i);
                            }
                            return;
                        }
                        else
                        {
                            AMTween.EasingFunction ease = AMTween.GetEasingFunction((EaseType)action.easeType);
                            AnimationCurve curve = null;

                            // For example, action 10–30 at frame 15 gives diff 5 and percentage
                            // 5/20 = 0.25.
                            float diff = frame - action.startFrame;
                            if (diff < 0) { diff = 0; }
                            float percentage = diff / (float)action.getNumberOfFrames();

                            for (int i = 0; i < MatsLength; i++)
                            {
                                Color startCol = action.GetStartColor(i);
                                Color endCol = action.GetEndColor(i);
                                Color col = new Color();

                                // Each channel, including alpha, is eased separately between the
                                // two key colours.
                                col.r = ease(startCol.r, endCol.r, percentage, curve);
                                col.g = ease(startCol.g, endCol.g, percentage, curve);
                                col.b = ease(startCol.b, endCol.b, percentage, curve);
                                col.a = ease(startCol.a, endCol.a, percentage, curve);

                                GetMat(i).color = col;
                            }
                        }
                    }
                }
            }
        }
    }
}
