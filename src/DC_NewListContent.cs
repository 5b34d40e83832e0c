/*
 * Holds the UI references and selected machine for one list entry, plus an init flag. Awake clears
 * the flag and SetInit sets it, so callers can tell whether setup has finished.
 */
using UnityEngine;  //using: 掛載 "Component" 類型的元件於 GameObject 上 

public class DC_NewListContent : MonoBehaviour {

    public enum eUIs
    {
        Null = -1,
        Go_Select,
        Go_Red,

        Txt_Name,
        Txt_Time,

        Icon_root,
        Txt_Tip,          //結束展示
        Img_CurrencyType,

        Max
    }

    bool mIsInit = false;
    public bool IsInit
    {
        get { return mIsInit; }
    }

    public GameObject[] ContentUIs;
    public DrawMachine DrawMachine;
    
    public void Awake()
    {
        mIsInit = false;
    }

    public void SetInit()
    {
        mIsInit = true;
    }
}
