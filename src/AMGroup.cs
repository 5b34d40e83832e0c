/*
 * A ScriptableObject naming a group and holding a list of integer element ids, plus an editor
 * foldout flag.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AMGroup : ScriptableObject{
	public string group_name;
	public int group_id;
	public List<int> elements = new List<int>();
	public bool foldout = true;
	public void init(int group_id = 0, string group_name = null){
		this.group_id = group_id;
		if(group_name == null){
			// With no name given, id -3 yields "Group3" because the absolute value is used.
			this.group_name = "Group" + Mathf.Abs(this.group_id);	
		} else {
			this.group_name = group_name;
		}
	}
	
	public void destroy(){
		DestroyImmediate(this);
	}
	
}
