/*
 * Pairs an on-screen transform with its data index; the shared NullTargetOnScreen, with index -1,
 * marks that no object is shown.
 */
using UnityEngine;

/* 紀錄可動態載入UI的資料 */
public class ScrollObjectOnScreen
{
    public Transform objectTransform;       //遊戲GameObject
    public int dataIndex;                   //資料Index

    //預設，確認此東西是否存在
    static public readonly ScrollObjectOnScreen NullTargetOnScreen = new ScrollObjectOnScreen { dataIndex = -1 };
    //檢查目前的物件是否存在於畫面上
    public bool IsExistOnScreen()
    {
        // Compares by reference, so only the shared sentinel itself reports false.
        return (this != NullTargetOnScreen);
    }
    //取得Component裡面的某個型別
    public T GetComponent<T>() where T : MonoBehaviour
    {
        if (objectTransform)
        {
            return objectTransform.GetComponent<T>();
        }
        else
        {
            return null;
        }
    }
}
