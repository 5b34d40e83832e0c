/*
 * Every LateUpdate, even in edit mode, sets each Image on this object and its active descendants
 * to ImageColor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimChildRemote : MonoBehaviour {

	public Color ImageColor = Color.white;

	void LateUpdate() {
		var trans = GetComponentsInChildren<Transform>();

		foreach(Transform item in trans) {
			var imageComp = item.GetComponent<UnityEngine.UI.Image>();

			if (imageComp != null) {
				imageComp.color = ImageColor;
			}
		}
	}
}
