/*
 * Animates the vertex colors of every mesh on one GameObject. updateCache turns the sorted keys
 * into one action per key, each running to the next key, with the last action's end frame set to
 * -1. previewFrame reads these actions to work out the color for a given frame and writes it to
 * every vertex of the gathered meshes. The mesh list is built lazily from the object's MeshFilter
 * and SkinnedMeshRenderer components, and rebuilt whenever Obj is given a different object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[System.Serializable]
public class AMVertexColorTrack : AMTrack
{
	[SerializeField]
	GameObject obj;
    [SerializeField]
    Mesh[] meshs = null;
    
    public Mesh[] Mesh
    {
    	get
    	{
            // Built on first access rather than when the track is created.
            if (meshs == null)
            {
                InitMeshs();
            }
    		return meshs;
    	}
    }
    
    public GameObject Obj{
		set{
			if(value != this.obj){
				this.obj = value;
                InitMeshs();
			}
		}
		get{
			return(obj);
		}
	}

	public override string getTrackType(){
		return("VertexColorTrack");
	}
	
    void InitMeshs()
    {
        if (obj == null)
        {
            meshs = new Mesh[0];
            return;
        }
        // Only components on the object itself are collected, not on its children; MeshFilter
        // meshes come first, then skinned ones.
        MeshFilter[] mfs = Obj.GetComponents<MeshFilter>();
        SkinnedMeshRenderer[] smrs = obj.GetComponents<SkinnedMeshRenderer>();

        List<Mesh> meshArr = new List<Mesh>();
        
        int mfNumber = mfs == null ? 0 : mfs.Length;
        int smrNumber = smrs == null ? 0 : smrs.Length;

        for (int i = 0; i < mfNumber; i++)
        {
            meshArr.Add(mfs[i].sharedMesh);
        }
        for (int i = 0; i < smrNumber; i++)
        {
            meshArr.Add(smrs[i].sharedMesh);
        }
        
        meshs = new Mesh[meshArr.Count];
        meshs = meshArr.ToArray();
    }
    
    public override void SetTrackObj(ObjectForJson iObjforJson)
    {
        this.obj = iObjforJson.obj as GameObject;
        base.SetTrackObj(iObjforJson);
    }

    void SetVertexColor(Color color) 
    {
        for (int i = 0; i < Mesh.Length; i++) {
            Color[] colors = new Color[Mesh[i].vertexCount];
            for (int j = 0; j < Mesh[i].vertexCount; j++)
            {
                colors[j] = color;
            }
            // Assigning colors changes the shared mesh asset, so every renderer using that mesh
            // shows the new color.
            meshs[i].colors = colors;
        }
    }
    
    public void addKey(int _frame){
		if(Obj == null){
			return;	
		}

		// A key already at this frame is not duplicated, but the cache is still refreshed.
		foreach (AMVertexColorKey key in keys ){
			if(key.frame == _frame){
				updateCache();
				return;
			}
		}
	
		AMVertexColorKey amKey = ScriptableObject.CreateInstance<AMVertexColorKey>();
		amKey.frame = _frame;
		// New keys start white.
		amKey.SetColor(Color.white);
		keys.Add(amKey);
		updateCache();
	}

	public override void updateCache(){
		sortKeys();
		this.destroyCache();
		cache = new List<AMAction>();
		for(int i = 0; i < keys.Count; i++){
			AMVertexColorAction action = ScriptableObject.CreateInstance<AMVertexColorAction>();
			action.startFrame = keys[i].frame;
			// Each action ends where the next key starts: keys at 0, 30 and 60 give actions 0–30,
			// 30–60, and 60 ending at -1.
			if(keys.Count > i+1){
				action.endFrame = keys[i + 1].frame;
			}	
			else {
				action.endFrame = -1;
			}
			
			action.Obj = obj;
			action.StartColor = (keys[i] as AMVertexColorKey).Color;
			if(action.endFrame != -1){
				action.EndColor = (keys[i + 1] as AMVertexColorKey).Color;
			}
			// The ease comes from the starting key, so a key's ease shapes the segment that
			// follows it.
			action.easeType = (keys[i] as AMVertexColorKey).easeType;
			action.customEase = new List<float>(keys[i].customEase);
			cache.Add(action);
		}
		base.updateCache();
	}
	
	public override void previewFrame (float frame, AMTrack extraTrack = null){
		if(!obj){
			return;	
		}
		if(cache.Count <= 0){
			return;	
		}
		if(cache[0] == null){
			updateCache();	
		}
		// Before the first key, or when there is only one key, the first key's color is shown.
		if(frame <= cache[0].startFrame || (cache[0] as AMVertexColorAction).endFrame == -1){
            SetVertexColor((cache[0] as AMVertexColorAction).StartColor);
            return;
		}
		// cache.Count - 2 is the last action with a real end, because the final action ends at -1;
		// at or past that frame, the last key's color holds.
		if(frame >= (cache[cache.Count - 2] as AMVertexColorAction).endFrame){
            SetVertexColor((cache[cache.Count - 2] as AMVertexColorAction).EndColor);
            return;
		}
		foreach(AMVertexColorAction action in cache){
			if(frame >= action.startFrame && frame <= action.endFrame){
				if(frame == action.startFrame){
                    SetVertexColor(action.StartColor);
                    return;
				} else if(frame == action.endFrame){
                    SetVertexColor(action.EndColor);
                    return;
				}	
				AMTween.EasingFunction ease = AMTween.GetEasingFunction((EaseType)action.easeType);
				AnimationCurve curve = null;
			
				// Example: in segment 10–30 at frame 15, t = 5/20 = 0.25, and each channel is
				// eased separately.
				float progress = frame - action.startFrame;
				if(progress < 0){
					progress = 0;	
				}
				
				float t = progress/action.getNumberOfFrames();
				Color start = action.StartColor;
				UnityEngine.Color end = action.EndColor;
				Color value = new Color();
				value.r = ease(start.r,end.r,t,curve);
				value.g = ease(start.g,end.g,t,curve);
				value.b = ease(start.b,end.b,t,curve);
				value.a = ease(start.a,end.a,t,curve);
                SetVertexColor(value);
				
			}
		}
	}
	
	/// <summary>
	/// Needs at least one key, which getJSONInit checks before calling this.
	/// </summary>
	public Color getInitialColor(){
		return((keys[0] as AMVertexColorKey).Color);
	}

	public override JSONInit getJSONInit(){
		if(!obj || keys.Count <= 0){
			return null;	
		}
		JSONInit jsonInit = new JSONInit();
		jsonInit.type = "vertexColor";
		jsonInit.Asset = obj.gameObject.name;
		JSONColor init_color = new JSONColor();
		init_color.setValue(getInitialColor());
		jsonInit._color = init_color;
		return jsonInit;
	}
}
