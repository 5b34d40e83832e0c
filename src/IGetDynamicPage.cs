/*
 * Supplies data counts, a page size, a template object and per-element setup callbacks for paged
 * UI.
 */
using UnityEngine;

public interface IGetDynamicPage
{
    int GetLength_NowData();
    int GetLength_OldData();
    int GetCount_OnePage();

    GameObject GetSampleGameObj();
    void OnSettingPageElement(int iIdx, GameObject iPageGObj);
    void OnSettingOver();
}
