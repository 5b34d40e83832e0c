/*
 * Singleton entry point that builds ready-to-use icons for skills, costumes, role mains,
 * equipment, items, gems, player portraits and role info. The Get methods share one path: they
 * switch on the loading overlay, instantiate a named icon prefab, add the matching icon component
 * and call its Init method. The overlay is optional for skill and role-main icons. The component's
 * completion callback switches the overlay off and then forwards the data and component to the
 * caller's optional callback, so the icon is handed over only after its own pictures have loaded.
 * Overloads that take server protobuf classes first turn them into local data objects and reuse
 * the normal path.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

//全域型用的Icon 集合Module
public sealed class GlobalIconModule : DataModuleBase {
    /// <summary>
    /// new hides the base class Ins, so callers get the typed GlobalIconModule instance from the
    /// singleton holder.
    /// </summary>
    public static new GlobalIconModule Ins => Singleton<GlobalIconModule>.Ins;

    public GlobalIconModule() {

    }

    public override void OnDataModuleMessage( params object[] iObjects ) {

    }

    public override void OnPrepareForGameRestart( Action iPrepareForDestroyEndCallBack ) {
    }



    #region 生成icon區域

    /// <summary>
    /// 取得技能icon
    /// </summary>
    /// <param name="iRoleMain">技能擁有者，給予給lvup還是evolution去做判斷，在哪個層層面顯示</param>
    public void GetSkillIcon( Skill iSkill, RoleMain iRoleMain, Action<Skill, SkillIcon> iEndCallBack = null, bool iIsUseAlphaLoading = true ) {

        // The same flag guards both showing and hiding the overlay, keeping the two calls paired.
        if( iIsUseAlphaLoading ) {
            Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );
        }

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
             "SkillIcon"
            , ( GameObject iIconGo ) => {

                // The component is added after instantiation and initialised at once; its Init
                // callback marks the end of loading.
                var tIconClass = iIconGo.AddComponent<SkillIcon>();

                tIconClass.InitSkillIcon( iSkill, iRoleMain, ( Skill iiSkill, SkillIcon iComponentClass ) => {

                    if( iIsUseAlphaLoading ) {
                        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );
                    }

                    if( iEndCallBack != null ) {
                        // Forwards the skill reported back by the icon's Init callback, not the
                        // original argument.
                        iEndCallBack( iiSkill, iComponentClass );
                    }
                } );

            }, false );
    }

    #region Costume

    public void GetCostumeIcon( Costume iCostume, Action<Costume, CostumeIcon> iEndCallBack = null ) {

        // Costume, equipment, item, gem, player and role-info icons always show the overlay,
        // unlike skill and role-main icons.
        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
             "CostumeIcon"
            , ( GameObject iIconGo ) => {
                var tIconClass = iIconGo.AddComponent<CostumeIcon>();
                tIconClass.InitCostumeIcon( iCostume, ( Costume iiSkill, CostumeIcon iComponentClass ) => {

                    // The overlay is switched off only here, so it stays on until CostumeIcon
                    // reports both its picture and its quality frame as loaded.
                    Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );

                    if( iEndCallBack != null ) {
                        iEndCallBack( iiSkill, iComponentClass );
                    }

                } );
            }, false
        );
    }

    #endregion Costume

    /// <summary>
    /// iIsOnlyPic is passed through to InitRoleMainIcon unchanged, and iEndCallBack receives the
    /// original iRoleMain rather than the value reported back.
    /// </summary>
    public void GetRoleMainIcon( RoleMain iRoleMain, Action<RoleMain, RoleMainIcon> iEndCallBack, bool iIsOnlyPic = false, bool iIsUseAlphaLoading = true ) {

        if( iIsUseAlphaLoading ) {
            Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );
        }

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
         "RoleMainIcon"
          , ( GameObject iIconGo ) => {

              var tGetonBinit = iIconGo.AddComponent<RoleMainIcon>();

              tGetonBinit.InitRoleMainIcon( iRoleMain, ( RoleMain iiRoleMain, RoleMainIcon iComponentClass ) => {

                  if( iIsUseAlphaLoading ) {
                      Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );
                  }

                  if( iEndCallBack != null ) {
                      iEndCallBack( iRoleMain, iComponentClass );
                  }

              }, iIsOnlyPic );
          }, false
        );
    }

    public void GetEquipIcon( Equip iEquip, Action<Equip, EquipIcon> iEndCallBack = null ) {

        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
          "EquipIcon"
           , ( GameObject iIconGo ) => {

            var tGetonBinit = iIconGo.AddComponent<EquipIcon>();

            tGetonBinit.InitEquipIcon( iEquip, ( Equip iiEquip, EquipIcon iComponentClass ) => {

                Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );

                if( iEndCallBack != null ) {
                    iEndCallBack( iEquip, iComponentClass );
                }

            } );
        }, false
        );
    }

    #region 進入點 - 有伺服器的資訊
    public void GetEquipIcon( com.teldatia.game.protobuf.EquipClass iEquipClass, Action<Equip, EquipIcon> iEndCallBack = null ) {
        // Builds a local Equip from equipID, equipSid, equipLV and roleSid, then takes the same
        // path as a locally held Equip.
        Equip tEquip = new Equip( iEquipClass.equipID, iEquipClass.equipSid, iEquipClass.equipLV, iEquipClass.roleSid );
        GetEquipIcon( tEquip, iEndCallBack );
    }
    #endregion

    #region item區域

    public void GetItemIcon( Item iItem, Action<Item, ItemIcon> iEndCallBack = null ) {

        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
         "ItemIcon"
          , ( GameObject iIconGo ) => {

              var tGetonBinit = iIconGo.AddComponent<ItemIcon>();

              tGetonBinit.InitItemIcon( iItem, ( Item iiItem, ItemIcon iComponentClass ) => {

                  Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );

                  if( iEndCallBack != null ) {
                      iEndCallBack( iItem, iComponentClass );
                  }

              } );
          }, false
        );
    }

    #region 進入點 - 有伺服器的資訊

    public void GetItemIcon( com.teldatia.game.protobuf.ItemClass iItemClass, Action<Item, ItemIcon> iEndCallBack = null ) {

        // Only itemID and itemAmount are carried over into the local Item.
        Item tItem = new Item( iItemClass.itemID, iItemClass.itemAmount );
        GetItemIcon( tItem, iEndCallBack );
    }
    #endregion

    #endregion


    public void GetGemIcon( Gem iGem, Action<Gem, GemIcon> iEndCallBack = null ) {

        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );

        // Gems reuse the ItemIcon prefab; only the added component differs, GemIcon instead of
        // ItemIcon.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
         "ItemIcon"
          , ( GameObject iIconGo ) => {
              var tGetonBinit = iIconGo.AddComponent<GemIcon>();
              tGetonBinit.InitGemIcon( iGem, ( Gem iiGem, GemIcon iComponentClass ) => {

                  Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );

                  if( iEndCallBack != null ) {
                      iEndCallBack( iiGem, iComponentClass );
                  }

              } );
          }, false
        );
    }

    /// <summary>
    /// 角色的透過PlayerIconModule資訊得到 
    /// PlayerIconModule取得icon資訊的兩個方式
    ///     1. 選擇icon時由此獲得
    ///     2. 初次設定角色icon時，由伺服器回傳主角色資訊時獲得
    /// </summary>
    /// <param name="iIconClass_FromServer">伺服器角色資訊回傳的角色ＩＤ</param>
    /// <param name="iePlayerIconType_First">icon一般只會有一種類型:role、item、bosshead</param>
    public void GetPlayerIcon( com.teldatia.game.protobuf.IconClass iIconClass_FromServer, PlayerIcon.ePlayerIconType iePlayerIconType_First, Action<com.teldatia.game.protobuf.IconClass, PlayerIcon> iEndCallBack = null ) {
        // The caller gets back the IconClass it passed in, together with the initialised
        // PlayerIcon.
        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
            "PlayerIcon"
            , ( GameObject iIconGo ) => {

                iIconGo.AddComponent<PlayerIcon>().InitPlayerIcon( iIconClass_FromServer, iePlayerIconType_First, ( com.teldatia.game.protobuf.IconClass iiIconClass_FromServer, PlayerIcon iComponentClass ) => {

                    Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );

                    if( iEndCallBack != null ) {
                        iEndCallBack( iIconClass_FromServer, iComponentClass );
                    }

                } );
            }, false
            );
    }


    public void GetRoleInfoIcon( int iRoleInfoId, Action<int, RoleInfoIcon> iEndCallBack = null ) {

        // Role-info icons are identified by an int ID alone, and the ID reported by Init is
        // forwarded to the caller.
        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( true );

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
          "RoleInfoIcon"
           , ( GameObject iIconGo ) => {

               var tGetonBinit = iIconGo.AddComponent<RoleInfoIcon>();

               tGetonBinit.InitRoleInfoIcon( iRoleInfoId, ( int iiRoleInfoId, RoleInfoIcon iComponentClass ) => {

                   Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );

                   if( iEndCallBack != null ) {
                       iEndCallBack( iiRoleInfoId, iComponentClass );
                   }

               } );
           }, false
         );
    }

    #endregion

}
