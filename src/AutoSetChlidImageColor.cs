/*
 * About every 0.05 seconds of frame time, copies this object's Image RGB onto every Image in its
 * hierarchy, inactive ones included, while keeping each one's own alpha.
 */
using UnityEngine;

public class AutoSetChlidImageColor : MonoBehaviour
{
    private float _frameTime;
    void Update()
    {
        _frameTime += Time.deltaTime;
        if (_frameTime < 0.05f) { return; }
        _frameTime = 0;

        var image_childs = gameObject.GetComponentsInChildren<UnityEngine.UI.Image>(true);
        var myImage = gameObject.GetComponent<UnityEngine.UI.Image>();
        foreach (var child in image_childs)
        {
            child.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, child.color.a);
        }
    }
}
