/*
 * Creates character models through AssetCreatorModule and, for star ranks 4 to 6 and any unmapped
 * rank, loads a quality effect and attaches it under the model's Main_Root child. The effect load
 * starts before the caller's model callback runs, but it may attach afterwards, because it goes
 * through its own asynchronous load.
 */
using System;
using UnityEngine;

/// <summary>
/// 【MonoBehaviour資料模組】角色模型Prefab生成模組
///
/// 產生不同品質的角色模型
/// 
/// 細部的應用 - 例如說 : 有些特效的顯示與角色品質的關係 ( UI_CardLight 光圈特效即會在 RPC 1 、RPC 2
/// 的時候看到 ) 。
/// 
/// Create3DModel(引入AssetCreatorModule製造並讀取相關角色 3D Prefab到此模組身上
///
/// * 注意，在Create Prefab這包programer要負責和UI、UIModel discuss出規則後
/// 填入制定的欄位(現階段RolePrefabCreatorModule沒有要外借出去，但，之後的穿戴式設計，全身粒子
/// checkOBJ是否有機會要拿來用，programer要想辦法讓不同版本的3D model讀進來
/// </summary>
public sealed class RolePrefabCreatorModule : DataModuleBase
{
    //		Data Members

    private Action<GameObject> m_OutCompleteCallback;

    //		Data Members



    //		Method



    private void Start()
    {
        // Reports initialization as finished when Unity starts the component.
        if (null != InitComplete_OutCallBack)
            InitComplete_OutCallBack();
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }


    /// <summary>
    /// Returns the cloned model without any star effect.
    /// </summary>
    public void Create3DModel(string iAssetID, Action<GameObject> iCompleteCallback, bool iIsNullObjExcuteCallBack = false)
    {
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(
           iAssetID
           , iCompleteCallback
           , iIsNullObjExcuteCallBack
           );
    }


    public void Create3DModel(string iAssetID, int iStarNum, Action<GameObject> iCompleteCallback, bool iIsNullObjExcuteCallBack = false)
    {
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(
               iAssetID
                , iPure3DModel =>
                {
                    // The effect is requested only for a model that loaded. The caller's callback
                    // is optional and still receives null on failure when the null flag is set.
                    if (null != iPure3DModel)
                        Set3DModel_StarEffect(iPure3DModel, iStarNum);

                    if (null != iCompleteCallback)
                        iCompleteCallback(iPure3DModel);
                }
                , iIsNullObjExcuteCallBack
                );
    }

    public void Set3DModel_StarEffect(GameObject iPure3DModel, int iStarNum)
    {
        string _starEffectAssetID = string.Empty;
        // Ranks 0 to 3 add nothing and 4 to 6 pick their own effect. Any other value, negatives
        // and 7 upward included, logs an error and uses the level 6 effect; for example, rank 9
        // attaches Quality_Level6.
        switch (iStarNum)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                return; // 1~3顆星 無特效可言
            case 4:
                _starEffectAssetID = "Quality_Level4";
                break;
            case 5:
                _starEffectAssetID = "Quality_Level5";
                break;
            case 6:
                _starEffectAssetID = "Quality_Level6";
                break;
            default:
                Debug.LogError("未定義：角色星等對應的特效資源ID");
                _starEffectAssetID = "Quality_Level6";
                break;
        }

        var _starEffectRoot = "Main_Root";
        // The root is checked before loading, so no effect is created for a model without it. The
        // callback looks the root up again when attaching.
        if (iPure3DModel.transform.Find(_starEffectRoot) == null)
        {
            Debug.LogError("角色模型底下，星等對應的特效資源要掛的Root不存在");
            return;
        }

        // An effect ID with no known source logs an error and never calls back, so the model
        // simply stays without an effect.
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(
            _starEffectAssetID
            , iEffect =>
            {
                Utility.AddChild_OnlyMe(iEffect, iPure3DModel.transform.Find(_starEffectRoot).gameObject);
            }
            , false
            );
    }
}//	RolePrefabCreatorModule
