/*
 * Opens the game's shared popups: reward frames, role and goddess progress frames, the new-role
 * reveal sequence, new-system banners and text dialogs. Each opener asks UIPrefabCreatorModule for
 * a named prefab and configures the view inside the creation callback. Most methods switch
 * LoadingViewModule's SystemGlobalDialogAlphaLoading on before the request and off once the view
 * is set up. That happens either right after the setter returns or from a ready callback handed to
 * the view. Caller callbacks are mostly passed into the views; they run with no UI only when there
 * is nothing to show, such as an empty destiny list or a box with no role to display. The new-role
 * reveal hands off to ShowNewDestiny, and new-system dialogs are queued on SystemOpenModule
 * instead of opening at once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using com.teldatia.game.protobuf;
using ExcelEnum;

public sealed class GlobalUIModule : DataModuleBase
{
    /// <summary>
    /// Uses `new` to hide the inherited static Ins, so code that names GlobalUIModule gets the
    /// typed Singleton&lt;GlobalUIModule&gt; instance without a cast; the method bodies below reach
    /// it the same way through Singleton&lt;GlobalUIModule&gt;.Ins.
    /// </summary>
    public static new GlobalUIModule Ins => Singleton<GlobalUIModule>.Ins;
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }
    ////////////////////////////////////////////////////////////////////////////////////////
    public enum eCongratutualType
    {
        /// <summary>
        /// The values are numbered from -1: None is -1, Congratutual 0, CongratutualGet 1, LevelUp
        /// 2, Achivement 3, StageBox 4. Max is 5, which equals the count of the five kinds between
        /// None and Max. The reward frames default to CongratutualGet and forward the value
        /// unchanged to the view.
        /// </summary>
        None = -1,
        Congratutual,
        CongratutualGet,
        LevelUp,
        Achivement,
        StageBox,
        Max,
    }
    ////////////////////////// Common Use
    public void CongratulationGetSomeThing_Frame(GetObjClass iGetObjClass , bool iSetToDataModule = false,   System.Action iClickScreen_or_ClickOkBtn_To_CloseWindows_CallBack = null, List<bool> iList_ItemFrameHighlight = null ,
    eCongratutualType iType = eCongratutualType.CongratutualGet , bool  iIsShowGacha= false , string iGachaTip= "" ,bool iIsFBshare = false)
    {
        // Overload with no hint text: it forwards every argument to the main overload with
        // string.Empty as the hint. A call with only a GetObjClass, or with a GetObjClass and a
        // bool, binds here, because the other overload needs a string in second place.
        CongratulationGetSomeThing_Frame(iGetObjClass , string.Empty ,  iSetToDataModule , iClickScreen_or_ClickOkBtn_To_CloseWindows_CallBack ,iList_ItemFrameHighlight , iType, iIsShowGacha , iGachaTip ,iIsFBshare );
    }
    /// <summary>
    /// Both static properties are write-only. They only store into the matching statics on
    /// Dialog_CongratulationIcon_Sub, and nothing in this module reads them back.
    /// </summary>
    public static int SpecialItem_id         {       set { Dialog_CongratulationIcon_Sub.SpecialItem_id         = value ; }      }
    public static bool IsShowCriticalUI      {       set { Dialog_CongratulationIcon_Sub.IsShowCriticalUI      = value ; }      }       
    
    /// <summary>
    /// Main reward frame. It optionally applies the rewards to the data modules, then opens
    /// Global_CongratulationGet_Frame on the stack. The alpha-loading flag is cleared by a ready
    /// callback that SetData receives, not right after SetData returns, so it stays on until the
    /// view itself signals that it is set up.
    /// </summary>
    public void CongratulationGetSomeThing_Frame(GetObjClass iGetObjClass,    string iHintStr ,  bool iSetToDataModule,  System.Action iClickScreen_or_ClickOkBtn_To_CloseWindows_CallBack = null, List<bool> iItemUpStautsList = null ,
    eCongratutualType iType= eCongratutualType.CongratutualGet , bool iIsShowGacha= false , string iGachaTip= "" ,bool iIsFBshare = false )
    {
        if (iSetToDataModule)
        {
            // Runs synchronously before the prefab is requested, so the data modules already hold
            // the rewards by the time the view is built. The diff this call returns is not kept
            // here.
            RPSUtility.Logic.SetToDataModule_ReturnDiff(iGetObjClass);
        }

        // Switched on before the asynchronous prefab request and switched off only by the ready
        // callback given to SetData below.
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_CongratulationGet_UIView>("Global_CongratulationGet_Frame", (iGlobal_CongratulationGet_UIView) =>
        {
            if (iIsFBshare)
            {
                // The share option is configured before SetData runs, so it is in place when the
                // view fills in its content.
                iGlobal_CongratulationGet_UIView.OnSetting_FBShare();
            }

            iGlobal_CongratulationGet_UIView.SetData(iGetObjClass, iHintStr, () =>
            {
                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            }, iClickScreen_or_ClickOkBtn_To_CloseWindows_CallBack, iItemUpStautsList, iType, iIsShowGacha, iGachaTip);
        });
    }    
    
    
    
    
    /// <summary>
    /// Reward frame with a paid repeat option. SetDataByCost receives the repeat count, the cost
    /// item ID and the cost amount, plus iCustomObj and iAgain so the view can hand the caller's
    /// object back on repeat. Like the main overload, the loading flag is cleared by the view's
    /// ready callback. Unlike it, there is no option to write the rewards into the data modules
    /// first.
    /// </summary>
    public void CongratulationGetSomeThing_Frame_withCost<T>(GetObjClass iGetObjClass, int iShowNextMoreTurns_Times, 
        int iItemIDForReDrawCostKind, int iShowNextMoreTurns_CostAmount, T iCustomObj, Action<T> iAgain , Action iCommandOK_ToClose,
        List<bool> iList_ItemHighlightFrame = null, bool iShowGachaTip = false, string iGachaTip = "" ,bool iIsFBshare = false)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_CongratulationGet_UIView>("Global_CongratulationGet_Frame", (iCongratulationIcomView) =>
        {
            if (iIsFBshare)
            {
                iCongratulationIcomView.OnSetting_FBShare();
            }

            iCongratulationIcomView.SetDataByCost<T>(iGetObjClass,
            iList_ItemHighlightFrame, iShowNextMoreTurns_Times,
            iItemIDForReDrawCostKind, iShowNextMoreTurns_CostAmount, () =>
            {
                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            }, 
            iCustomObj, iAgain, iCommandOK_ToClose , iShowGachaTip , iGachaTip);
        });
    }
    /// <summary>
    /// Builds the same prefab with the same SetDataByCost call and arguments as
    /// CongratulationGetSomeThing_Frame_withCost, including the ready callback that clears the
    /// loading flag; the two bodies differ only in the lambda parameter name.
    /// </summary>
    public void CongratulationGetSomeThing_Frame_ForLoop<T>(GetObjClass iGetObjClass, int iShowNextMoreTurns_Times, 
        int iItemIDForReDrawCostKind, int iShowNextMoreTurns_CostAmount, T iCustomObj, Action<T> iAgain, Action iCommandOK_ToClose,
        List<bool> iList_ItemHighlightFrame = null, bool iShowGachaTip = false, string iGachaTip = "" ,bool iIsFBshare = false)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_CongratulationGet_UIView>("Global_CongratulationGet_Frame", (iCongratulationIcomView) =>
        {
            if (iIsFBshare)
            {
                iCongratulationIcomView.OnSetting_FBShare();
            }

            iCongratulationIcomView.SetDataByCost<T>(iGetObjClass,
            iList_ItemHighlightFrame, iShowNextMoreTurns_Times,
            iItemIDForReDrawCostKind, iShowNextMoreTurns_CostAmount, () =>
            {
                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            },
            iCustomObj, iAgain, iCommandOK_ToClose , iShowGachaTip , iGachaTip ) ;
        });
    }

    ////////////////////////// Not Common Use
    public void NewGoddessUnlock_Frame(Goddess iFakeGoddess, Action iCloseCallBack = null)
    {
        // Uses CreateUI_NoneStack, unlike most frames here, which use CreateUI_OnStack. The
        // loading flag is cleared right after SetGoddessUnlock returns, inside the creation
        // callback.
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGO) =>
        {
            iGO.SetGoddessUnlock(iFakeGoddess, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);

        });
    }
    public void GoddessLevelUp_Frame(int iOldLevel, int iNewLevel, Action iCloseCallBack = null)
    {
        // Passes both levels so the view has the before and after values, for example 3 and 4.
        // Like NewGoddessUnlock_Frame, it is created off the stack.
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGO) =>
        {
            iGO.SetGoddessData(iOldLevel, iNewLevel, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void PlayerLevelUp_Frame(LvUpReturnEnergyBC iLvUpReturnEnergyBC, Action iCloseCallBack)
    {
        // The level-up data object goes to the view unchanged; this method reads none of its
        // fields.
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGlobalView) =>
        {
            iGlobalView.SetPlayerLvData(iLvUpReturnEnergyBC, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void AchievementCompleted_Frame(int iAchievementID,Action iCloseCallBack)
    {
        // The settings lookup runs before the loading flag is set and before the prefab request.
        // Whatever it returns, including a missing entry, is captured by the lambda and handed to
        // SetAchievement.
        var _achievementData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AchievementData>(ExcelEnum.AchievementData.subID, iAchievementID);
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGlobalView) =>
           {
               iGlobalView.SetAchievement(_achievementData, iCloseCallBack);

               Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
           });
    }
    public void SubscriptionCompleted_Frame(int iSubscriptionID, Action iCloseCallBack = null)
    {
        // As in AchievementCompleted_Frame, the data is fetched synchronously up front and
        // captured for the creation callback.
        var _subscribeData = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(iSubscriptionID);

        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGlobalView) =>
        {
            iGlobalView.SetSubscribeData(_subscribeData, iCloseCallBack);

            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void Congradulate_123PuppetLevelUp_Frame(int iPuppetAfterLv , Action iCloseCallBack)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        // Only the level after the upgrade is passed; the view receives no previous level from
        // here.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iUIView) =>
        {
            iUIView.Congradulate_PuppetUpgrade(iPuppetAfterLv, iCloseCallBack);

            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void Congradulate_TrainingOver_GetExp_Frame(RoleMain iTrainingOver_RoleMainData , RoleMain iOldTrainingRoleMainData , Action iCloseCallBack)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iUIView) =>
        {
            // Both the finished and the old role data go to the view, so it has both the before
            // and after state of the training result.
            iUIView.CongradulateRoleGainExp_General(iTrainingOver_RoleMainData, iOldTrainingRoleMainData, iCloseCallBack);

            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void Congradulate_GetNewRole(UnknowBoxGetNewRole iUnknowBox , Action<List<bool>> iShowNewRoleOverEvent)
    {
        // Shows the reveal sequence only while the box still has a role to display. Otherwise no
        // UI opens, and the callback gets the highlight list at once, so callers always receive
        // the list through the same callback.
        if (iUnknowBox.IsExistDisplayRole())
        {
            OnSettingCongradulate_GetNewRole(iUnknowBox, iShowNewRoleOverEvent);
        }
        else
        {
            if (iShowNewRoleOverEvent != null)
            {
                var _tempList = iUnknowBox.ToItemHighLigthList();
                iShowNewRoleOverEvent.Invoke(_tempList);
            }
        }
    }
    public void Congradulate_GetNewRole(List<GetObjClass> iList_GetObjFromServer, List<int> iList_ReapeatRoleMainID, Action<List<bool>> iShowNewRoleOverEvent)
    {
        // Merges the server's list of reward objects into one GetObjClass before wrapping it with
        // the repeated role IDs. The merged box then takes the same path as the box overload.
        GetObjClass iGetObjClass = RPSUtility.Convert.GetObjClassMany_to_One(iList_GetObjFromServer);
        var _unknowBox = new UnknowBoxGetNewRole(iGetObjClass, iList_ReapeatRoleMainID);
        Congradulate_GetNewRole(_unknowBox, iShowNewRoleOverEvent);
    }
    ////////////////////////////////////////////////////

    void OnSettingCongradulate_GetNewRole(UnknowBoxGetNewRole iUnknowBox, Action<List<bool>> iShowNewRoleOverEvent)
    {
        // Broadcasts are suppressed for the whole reveal and turned back on only inside
        // _closeEvent. Every exit, whether by screen click or by skip, goes through _closeEvent.
        Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        // The background prefab is created first, and the Gacha view is created inside its
        // callback. This nesting is needed because the view's 3D root is looked up on that
        // background. The loading overlay is cleared only once both exist.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Goddess_GetChar", (iBackgroundGObj) =>
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<RoleShow_UIView>("Gacha", (iRoleShowUI) =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                // Teardown in order: restore broadcasts, destroy the background object, close the
                // role view, then give the caller the box's highlight list. Both the click and
                // skip paths end here.
                Action _closeEvent = () =>
                {
                    Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = true;
                    UnityEngine.Object.Destroy(iBackgroundGObj);
                    iRoleShowUI.OnDirectlyCloseThisUI();
                    if (iShowNewRoleOverEvent != null)
                    {
                        var _tempList = iUnknowBox.ToItemHighLigthList();
                        iShowNewRoleOverEvent.Invoke(_tempList);
                    }
                };
                // Each screen click advances one step. While roles remain, the next one is taken
                // from the box and played. Once none remain, a box that yielded a new role opens
                // ShowNewDestiny with _closeEvent as its close callback; otherwise the sequence
                // closes. For a box with two roles and a new role, three clicks play role 1, then
                // role 2, then open the destiny frame. Because that frame closes through
                // _closeEvent, it is the last step.
                Action _clickScreenCommand = () =>
                {
                    if(iUnknowBox.IsExistDisplayRole())
                    {
                        var _chosenRole = iUnknowBox.GetNewRole();
                        iRoleShowUI.CreateRole_AndPlayVictory(_chosenRole, null);
                    }
                    else if (iUnknowBox.IsGetNewRole())
                    {
                        // A null list makes ShowNewDestiny read pending destinies from
                        // Role_NewDestinyModule. If that list is empty, ShowNewDestiny invokes
                        // _closeEvent itself with no frame, so the reveal still tears down.
                        Singleton<GlobalUIModule>.Ins.ShowNewDestiny(null, _closeEvent, false);
                    }
                    else
                    {
                        _closeEvent.Invoke();
                    }
                };

                // The 3D role models are parented under the Role_Root child of the background
                // prefab, which is why the background has to exist before this view is set up.
                iRoleShowUI.SetRootGo_for3DModle(iBackgroundGObj.transform.Find_Enhance("Role_Root").gameObject);
                iRoleShowUI.SetClickEvent_Screen(_clickScreenCommand);
                iRoleShowUI.SetClickEvent_Skip(() =>
                {
                    // Skip clears the pending roles before closing. Without that,
                    // ToItemHighLigthList would be built while roles were still marked as needing
                    // display.
                    iUnknowBox.ClearNeedDisplayRole();
                    _closeEvent.Invoke();
                });
                // Invoked once right away so the first role plays without waiting for a click.
                _clickScreenCommand.Invoke();
            });
        }, false);
    }
    public void RoleRefreshMood_Frame(Action iCloseCallBack)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        // Only the close callback is passed; this method sends no mood data to the view.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iUIView) =>
        {
            iUIView.SetMoodRefresh(iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void ShowNewDestiny(List<RoleDestiny> iRoleDestinyList = null , Action iCloseCallBack = null, bool isTest = false)
    {
        // A null argument falls back to the module's pending destinies; a list passed in is used
        // as given, even an empty one. The list is resolved once here and captured for the
        // creation callback.
        var destinyList = iRoleDestinyList == null ? Singleton<Role_NewDestinyModule>.Ins.SceanReturnNew() : iRoleDestinyList;
        // With an empty list and isTest false, no frame opens and the loading flag is never
        // touched; only the close callback runs. With isTest true, the frame opens even for an
        // empty list. For example, ShowNewDestiny(new List<RoleDestiny>(), cb, true) shows the
        // frame with no entries.
        if (destinyList.Count == 0)
        {
            if (isTest == false)
            {
                if (iCloseCallBack != null)
                {
                    iCloseCallBack.Invoke();
                }
                return;
            }
        }

        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        // Created off the stack, like the goddess frames.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGO) =>
        {
            iGO.SetNewDestiny(destinyList, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void RoleStarUp_Frame(RoleMain iNewRoleMain, Action iCloseCallBack)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        // The view receives only the new role state; RoleQualityUp_Frame below passes the old
        // state instead.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGO) =>
        {
            iGO.SetRoleStarData(iNewRoleMain, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void RoleQualityUp_Frame(RoleMain iOldRoleMain, Action iCloseCallBack)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_Congratulation_UIView>("Global_Congratulation_Frame", (iGO) =>
        {
            // Takes the role data from before the quality change. Whatever the view needs about
            // the new quality is not supplied from here.
            iGO.SetRoleQualityData(iOldRoleMain, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////

    public void TwoBtnOKorNot_TextDialogWithIconList(string iTextTitle, string iTextContent, GetObjClass iGetObjClass, System.Action iClickOKCallBack = null, System.Action iCancelCallBack = null)
    {
        // The loading flag is cleared from the ready callback passed into SetIcon. OK and cancel
        // callbacks go to the view unchanged and may both be null.
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialogWithIconList_UIView>("Global_TextDialogWithIconList", (iPreviewView) =>
        {
            iPreviewView.SetIcon(iTextTitle, iTextContent, iGetObjClass,
                () =>
            {
                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            } ,iClickOKCallBack , iCancelCallBack );
        });
    }
    public void OneBtnOK_TextDialogWithIconList(string iTextTitle, string iTextContent, GetObjClass iGetObjClass, System.Action iClickOKCallBack = null )
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialogWithIconList_UIView>("Global_TextDialogWithIconList", (iPreviewView) =>
        {
            // One-button variant: it uses SetIcon_OneBtn with the same ready-callback pattern and
            // no cancel callback.
            iPreviewView.SetIcon_OneBtn(iTextTitle, iTextContent, iGetObjClass,
                () =>
                {
                    Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
                }, iClickOKCallBack);
        });
    }
    public void NewSystemOpen_Dialog(List<int> OpenSystemIDs, System.Action iCloseCallBack = null)
    {
        var iSystemOpenModule = Singleton<SystemOpenModule>.Ins;
        // Banner system IDs are filtered from OpenSystemIDs by SystemOpenModule. A null or empty
        // result queues no banners, and only the dialog action below is added.
        var banner = iSystemOpenModule.GetOpenBannerSystemIdList(OpenSystemIDs);
        if (banner != null && banner.Count > 0)
        {
            foreach(var sysId in banner)
            {
                // Each queued banner action captures its own sysId, since a C# foreach variable is
                // fresh per iteration. Banners use the loading counter rather than the
                // alpha-loading flag: the counter is raised when the banner is requested and
                // lowered in its creation callback.
                iSystemOpenModule.OpenSystemActionList.Add(() =>
                {                    
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_NewSystemOpenBanner_UIView>("Global_TeachingBanner", (iTextView) =>
                    {
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    },sysId);
                });
            }
        }

        // The summary dialog is queued after all banners, so it comes last in this call's
        // additions. It receives the full OpenSystemIDs list, not just the banner subset.
        iSystemOpenModule.OpenSystemActionList.Add(() =>
        {
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_NewSystemOpen_UIView>("Global_NewSystemOpen_Dialog", (iTextView) =>
            {
                iTextView.SetOpenSys(OpenSystemIDs, iCloseCallBack);
                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            });
        });

        // The queue is started here only when OpenSystemActionListOrder is 0. At any other value
        // this call only appends its actions and does not call ShowOpenSystemAction.
        if (0 == iSystemOpenModule.OpenSystemActionListOrder)
        {
            iSystemOpenModule.ShowOpenSystemAction();
        }
    }
    public void OneBtnOK_Message_TextDialog(string iTextTitle, string iTextContent, System.Action iCloseCallBack = null)
    {
        // Five arguments bind to the private six-parameter overload, leaving the layer at -1. The
        // public overload needs two Action arguments, so it is not chosen.
        OneBtnOK_Message_TextDialog_full(false, iTextTitle, iTextContent, string.Empty, iCloseCallBack);
    }
    public void OneBtnOK_Message_TextDialog_CloseClient(string iTextTitle, string iTextContent, System.Action iCloseCallBack = null)
    {
        // Passes 2000 as the canvas sorting order, so this dialog draws above canvases in its
        // sorting layer with a lower order. A trailing int cannot convert to Action, so the
        // private overload is chosen here too.
        OneBtnOK_Message_TextDialog_full(false, iTextTitle, iTextContent, string.Empty, iCloseCallBack , 2000);
    }
    /// <summary>
    /// An iUI_Layer of -1 keeps the prefab's own sorting order; any other value overwrites the
    /// Canvas sortingOrder. The override is applied after the content and the loading flag are set.
    /// It expects a Canvas component on the view's own GameObject.
    /// </summary>
    void OneBtnOK_Message_TextDialog_full(bool iShow_X_Btn , string iTextTitle, string iTextContent , string iBtnText, System.Action iCloseCallBack,int iUI_Layer= -1)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            iTextView.SetContentSimple( iShow_X_Btn, iTextTitle, iTextContent, iBtnText, iCloseCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            if (iUI_Layer != -1)
            {
                iTextView.gameObject.GetComponent<Canvas>().sortingOrder = iUI_Layer;
            }
        });
    }
    /// <summary>
    /// Public form with a separate OK callback next to the close callback. It uses the same -1
    /// sentinel for the sorting order.
    /// </summary>
    public void OneBtnOK_Message_TextDialog_full(bool iShow_X_Btn, string iTextTitle, string iTextContent, string iBtnText, System.Action iCloseCallBack, System.Action iOkCallBack , int iUI_Layer= -1)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            iTextView.SetContentSimple(iShow_X_Btn, iTextTitle, iTextContent, iBtnText, iCloseCallBack, iOkCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            if (iUI_Layer != -1)
            {
                iTextView.gameObject.GetComponent<Canvas>().sortingOrder = iUI_Layer;
            }
        });
    }
    public void TwoBtnOKorNot_TextDialog(string iTextTitle, string iTextContent, System.Action iOkBtnClickCallBack, System.Action iCancelBtnCommand = null )
    {
        // The OK callback becomes the left-button command and cancel the right. Empty button texts
        // and a false back-button flag are passed through to SetContentFull.
        TwoBtnOKorNot_TextDialog_full(false, iTextTitle, iTextContent, string.Empty, string.Empty, iOkBtnClickCallBack, iCancelBtnCommand);
    }
    public void TwoBtnOKorNot_TextDialog_full(bool iShowBackBtn , string iTextTitle, string iTextContent ,
        string iLeftBtnText , string iRightBtnText , System.Action iLeftBtnCommand, System.Action iRightBtnCommand)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            // Takes all texts and both commands as given; either command may be null when the
            // caller passes null.
            iTextView.SetContentFull(iShowBackBtn, iTextTitle, iTextContent, iLeftBtnText, iRightBtnText, iLeftBtnCommand, iRightBtnCommand);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void ManyBtn_TextDialog(string iTextTitle, string iTextContent, List<ManyBtnInfo> iManyBtnInfoList)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            // The leading flag is fixed to false here, whereas TwoBtnOKorNot_TextDialog_full lets
            // the caller choose its first flag. The button list goes to the view as built by the
            // caller.
            iTextView.SetContentManyBtn(false ,iTextTitle, iTextContent, iManyBtnInfoList);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void TwoBtnOKorNot_MessageWithDiamond_TextDialog(string iTextTitle, string iTextContent, int iDiamond, System.Action iClickOKCallBack, System.Action iClickCancelCallBack = null, System.Action<Global_TextDialog_UIView> iReturnUIView = null)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            iTextView.SetContentDiamond(iTextTitle, iTextContent, iDiamond, iClickOKCallBack, iClickCancelCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            // After setup and after the loading flag is cleared, the created view is handed back
            // to the caller, which can then change the dialog directly.
            if (iReturnUIView != null)
            {
                iReturnUIView.Invoke(iTextView);
            }
        });
    }
    public void TwoBtnOKorNot_MessageWithCoin_TextDialog(string iTextTitle, string iTextContent, int iCoin, System.Action iClickOKCallBack, System.Action iClickCancelCallBack)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            // Coin variant of the price dialog: both callbacks are required parameters here, and
            // no view is returned to the caller.
            iTextView.SetContentCoin(iTextTitle, iTextContent, iCoin, iClickOKCallBack, iClickCancelCallBack);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }
    public void OneOrTwoBtn_MessageWithDiamond_TextDialog(bool iShowBackBtn, bool iShowTwoBtn, string iTextTitle, string iTextContent, string iLeftBtnText, string iRightBtnText, 
        string iNumLeftBtnText , string iNumRightBtnText,System.Action iLeftBtnCommand, System.Action iRightBtnCommand ,
        int iCanBuyTimes = -1 , int iBuyMaxTimes = -1)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TextDialog_UIView>("Global_TextDialog", (iTextView) =>
        {
            // iCanBuyTimes and iBuyMaxTimes are forwarded as-is; their default of -1 is not
            // checked here.
            iTextView.SetOneOrTwoDiamondContentFull(iShowBackBtn, iShowTwoBtn, iTextTitle, iTextContent, iLeftBtnText, iRightBtnText , iNumLeftBtnText , iNumRightBtnText, iLeftBtnCommand, iRightBtnCommand , iCanBuyTimes , iBuyMaxTimes);
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        });
    }


    public void ShowUseManyItemDialogue(Item iItem, Action<Item, int> iEvent_UseItem)
    {
        // The bulk button uses at most 10 items. With 25 in stock the buttons read "use 1" and
        // "use 10"; with 3 in stock they read "use 1" and "use 3". With 1 in stock both use
        // buttons pass 1.
        int _useAmount = Mathf.Min(iItem.amount, 10);

        List<ManyBtnInfo> _list_Btn = new List<ManyBtnInfo>(3);
        // Cancel gets no ClickCallBack, so clicking it runs none of this method's code.
        _list_Btn.Add(new ManyBtnInfo()
        {
            btnName = GetGameText(eGameText.UIPhrase.Global.Cancel_text),
            btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal
        });

        _list_Btn.Add(new ManyBtnInfo()
        {
            btnName = GetGameText(eGameText.UIPhrase.Backpack.format_use, 1),
            btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal,
            ClickCallBack = () =>
            {
                iEvent_UseItem.Invoke(iItem, 1);
            }
        });
        // _useAmount is computed once when the dialog is built and captured. A later change to
        // iItem.amount does not change what this button passes.
        _list_Btn.Add(new ManyBtnInfo()
        {
            btnName = GetGameText(eGameText.UIPhrase.Backpack.format_use, _useAmount.ToString()),
            btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal,
            ClickCallBack = () =>
            {
                iEvent_UseItem.Invoke(iItem, _useAmount);
            }
        });

        // The title shows the amount held and the item name. The body adds the bulk amount, so the
        // texts match the buttons built above.
        string _hasAmount = GetGameText(eGameText.UIPhrase.Backpack.format_use_name, iItem.amount.ToString(), iItem.Name);
        string _useText = GetGameText(eGameText.UIPhrase.Backpack.format_use_confirm, iItem.Name, iItem.amount.ToString(), _useAmount.ToString());
        ManyBtn_TextDialog(
            _hasAmount, _useText, _list_Btn
        );
    }

    /// <summary>
    /// Looks up the format text for the key in SettingsModule, then fills it with string.Format.
    /// The arguments fill {0}, {1} and so on in the order given.
    /// </summary>
    string GetGameText(object ieGameTxt, params object[] iParameters)
    {
        var _format = Singleton<SettingsModule>.Ins.GetGameText(ieGameTxt);
        return string.Format(_format, iParameters);
    }
}
