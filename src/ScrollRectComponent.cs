/*
 * Guesses the layout of a scroll view from where its content children sit, taking this object's
 * first child and that child's first child as the content.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectComponent : MonoBehaviour
{
    const int FirstChildID = 0;
    const int SecondChildID = 1;

    GameObject ScrollRectLayer;
    GameObject ContentsLayer;
    int _ContentCount;

    void Start()
    {

    }

    public System.Type CheckLayoutType()
    {
        //遞迴路徑
        ScrollRectLayer = this.transform.GetChild(FirstChildID).gameObject;
        ContentsLayer = ScrollRectLayer.transform.GetChild(FirstChildID).gameObject;
        _ContentCount = ContentsLayer.transform.childCount;

        // GO is the same object as ContentsLayer.
        GameObject GO = ScrollRectLayer.transform.GetChild(FirstChildID).gameObject;

        // Exactly two children are compared by offset: at (0,0) and (0,-100), the x offset 0 is
        // below the y offset 100, giving vertical, and equal offsets give horizontal. Any other
        // child count gives grid.
        if (_ContentCount == 2)//判斷垂直或水平
        {
            float XoffSet, YoffSet;

            XoffSet = Mathf.Abs(GO.transform.GetChild(SecondChildID).localPosition.x - GO.transform.GetChild(FirstChildID).localPosition.x);
            YoffSet = Mathf.Abs(GO.transform.GetChild(SecondChildID).localPosition.y - GO.transform.GetChild(FirstChildID).localPosition.y);

            if (XoffSet < YoffSet)
            {
                return typeof(VerticalLayoutGroup);
            }
            else
            {
                return typeof(HorizontalLayoutGroup);
            }
        }
        else
        {
            return typeof(GridLayoutGroup);
        }
    }
}
