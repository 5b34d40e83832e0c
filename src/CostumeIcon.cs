/*
 * Shows a costume as an icon built from two independently loaded parts: the main picture and a
 * quality frame chosen from the quality of the costume's role. InitCostumeIcon clears both ready
 * flags and starts both loads. Each load remembers the last requested asset ID, so a late result
 * for an older request is destroyed instead of shown. Whichever load finishes second lets
 * CheckAllSubLoadReady_AndOutCallBack see both flags set, and it then hands the costume and this
 * component to the stored callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public partial class CostumeIcon : IconBase {


    private GameObject m_iconPictureRoot;   //建立icon的根
    private GameObject m_QuilityBoxRoot;    //品質邊框的根

    private Costume m_costume;

    private bool m_iconReady = false;
    private bool m_QuilityReady = false;

    /// <summary>
    /// Declares no members, so SetAllControls_Close loops zero times and logs nothing.
    /// </summary>
    private enum eCostumeControls { }

    private Action<Costume, CostumeIcon> m_outCallBack;


    /// <summary>
    /// Last requested asset IDs; load callbacks compare against them case-insensitively to drop
    /// results of superseded requests.
    /// </summary>
    private string m_last_IconAssetID = string.Empty;
    private string m_last_QualityAssetID = string.Empty;

    #region  由unity觸發與控制的function


    private void Awake() {
        SetAllControls_Close();

        // Both roots are found once here by child name; the load callbacks destroy their results
        // while a root is null.
        m_iconPictureRoot = GetGO( transform, "icon_img_root" );
        m_QuilityBoxRoot = GetGO( transform, "icon_Qualitybox_root" );


    }

    #endregion


    /// <summary>
    /// 關閉所有顯示控制，給開始要讀取資源前的美化用。
    /// </summary>
    private void SetAllControls_Close() {
        foreach( eCostumeControls iControls in Enum.GetValues( typeof( eCostumeControls ) ) ) {

            Debug.LogError( iControls + "尚未定義關閉的實做方法" );

        }
    }


    /// <summary>
    /// 取代icon主要圖
    /// </summary>
    private void ChangeIconPicture( string iIconAssetID, Action iCallback) {

        if(iIconAssetID == "-1") {
            // An ID of "-1" is only logged; the load is still requested with it.
            Debug.LogError("要讀取的資源圖不存在");
        }

        m_last_IconAssetID = iIconAssetID;

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj( iIconAssetID,
            iIconAssetID
            , ( GameObject iNewIconPicture, string iCustomStr ) => {
                if( m_iconPictureRoot != null &&  iCustomStr.ToLower() == m_last_IconAssetID.ToLower()) {
                    Utility.AddChild_OnlyMe( iNewIconPicture, m_iconPictureRoot );

                    if( iCallback != null ) {
                        // The ready flag is set only when a callback was supplied, together with
                        // calling it.
                        m_iconReady = true;
                        iCallback();
                    }
                } else {
                    Destroy( iNewIconPicture );
                }
            }, false );
    }

    #region 最終loading確定與提交的方法

    /// <summary>
    /// 當圖片都讀取成功並設定完後返回物件
    /// </summary>
    private void CheckAllSubLoadReady_AndOutCallBack() {
        // Needs both flags and a stored callback, so the first finished load returns here with no
        // effect.
        if( m_iconReady && m_QuilityReady && m_outCallBack != null ) {
            SetAllControls_Close();
            m_outCallBack( m_costume, this );
        }
    }

    /// <summary>
    /// 將Loading狀態參數關閉
    /// </summary>
    private void SetAllSubLoadStatusFalse() {
        m_iconReady=  false;
        m_QuilityReady = false;
    }


    #endregion


    #region 本物件開放的公開功能
    /// <summary>
    /// 初始化元件
    /// </summary>
    public void InitCostumeIcon( Costume iCostume, Action<Costume, CostumeIcon> iOutCallBack = null ) {

        if( iCostume == null ) {
            Debug.LogError( "時裝元件，Init傳入資料是Null" );
        }

        m_outCallBack = iOutCallBack;
        m_costume = iCostume;
        // The flags are cleared before either load starts, so the out callback waits for both
        // parts of this Init.
        SetAllSubLoadStatusFalse();
        CheckAndSet_IconDebugText(iCostume.costumeID.ToString(),iCostume.CostumesDataSetting.assetID);

        ChangeIconPicture( iCostume.CostumesDataSetting.iconID, CheckAllSubLoadReady_AndOutCallBack );

        // The frame comes from the role's quality, cast to eQualityTypeData, not from the
        // costume's own settings.
        string tQualityAssetID = RPSUtility.Logic.GetGeneralFrameAssetID( (eQualityTypeData)iCostume.GetRoleMain().RoleDataSetting.quality );
        ChangeQualityBox( tQualityAssetID, CheckAllSubLoadReady_AndOutCallBack );

    }


    private void ChangeQualityBox( string iQualityAssetID, Action iCallback ) {

        if(iQualityAssetID == "-1") {
            Debug.LogError("要讀取的資源圖不存在");
        }

        m_last_QualityAssetID = iQualityAssetID;

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj( iQualityAssetID,
            iQualityAssetID
            , ( GameObject iQualityBoxGo, string iCustomStr ) => {
                if( m_QuilityBoxRoot != null && iCustomStr.ToLower() == m_last_QualityAssetID.ToLower()) {
                    SetHighligtMaterial( iQualityBoxGo );
                    Utility.AddChild_OnlyMe( iQualityBoxGo, m_QuilityBoxRoot );

                    if( iCallback != null ) {
                        m_QuilityReady = true;
                        iCallback();
                    }

                } else {
                    Destroy( iQualityBoxGo );
                }
            }, false );

    }
    #endregion


}
