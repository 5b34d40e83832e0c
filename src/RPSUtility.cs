/*
 * Static UI helpers for loaded prefabs. After loading and instantiation, UIPrefabProcess sets the
 * canvas plane distance from where its sorting order sits in a fixed list of allowed orders,
 * together with the 2D camera's far clip. Private checkers enforce prefab conventions for canvas,
 * scaler and raycaster settings, child layout, scale, z depth and text settings, mostly by logging
 * errors rather than throwing; some of them also change the instance. Other members build animator
 * state names, swap objects in the hierarchy, and drive image fill through a UI_ImageSizeFill
 * component added on demand. The allowed-order array is shared static state: plane distances
 * depend on its order, and the camera check sorts it in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using eGameText.UIPhrase;
using eGameText;


public static partial class RPSUtility
{
   
   
   public static class UI
   {
        public static string GetAnimBringIn_StateName(GameObject iAnimatorGO_Name)
        {
            // The state name is "<object name>_Open", so a panel named "ShopPanel" expects a
            // "ShopPanel_Open" state, and renaming the object breaks the match.
            return iAnimatorGO_Name.name + "_Open";
        }

        public static string GetAnimDismiss_StateName(GameObject iAnimatorGO_Name)
        {
            // Dismiss counterpart, ending in "_Close".
            return iAnimatorGO_Name.name + "_Close";
        }

        //--------------------------------------------------------

        /// <summary>
        /// 通過 loading 完成， Instantiate 完成， 後呼叫此方法
        /// </summary>
        /// <param name="iGameObject"></param>
        /// <param name="iResPath"></param>
        public static void UIPrefabProcess(GameObject iGameObject,string iResPath,float iForEachOrderInLayer_Available_Z_Distance = Const_ForEachOrderInLayer_Available_Z_Distance)
        {


            //1. 讓child Canvas和parent Canvas的Sort Order同步
            SetInheritSortingOrder_TheSame(iGameObject.GetComponent<Canvas>(), iGameObject);
            //2. 設定computer Z 軸位置
            SetPlaneDistance(iGameObject.GetComponent<Canvas>());

        }


        /// <summary>
        /// 設定Instantiate出來的prefab(GameObject)
        /// </summary>
        /// <param name="iGameObject"></param>
        private static void SetInstantiateGameObjName(GameObject iGameObject)
        {
            // Appends "_Order" plus the sorting order to the name, so "Shop" at order 500 becomes
            // "Shop_Order500"; it also points the canvas at the 2D camera.
            Canvas iCanvas = iGameObject.GetComponent<Canvas>();
            iGameObject.name = iGameObject.name + "_Order" + iCanvas.sortingOrder;
            iCanvas.worldCamera = Singleton<CameraModule>.Ins.Camera2D;//分配worldCamera ， 根據distance和camera2D.farClip分配
        }

        //-----------Check UI 相關-----------
        private class Cell_Z_DistanceCheck_error
        {
            /// <summary>
            /// A transform found outside the allowed depth.
            /// </summary>
            public Transform transform;
            /// <summary>
            /// That transform's accumulated z offset from the prefab root.
            /// </summary>
            public float zValue;
        }

        private static void Check_Z_Distance(GameObject iGameObject , float iForEachOrderInLayer_Available_Z_Distance)
        {
            // Both bounds start at 0, so the reported range always includes 0.
            float minZpos = 0;
            float maxZpos = 0;

            //檢查 Z軸 設定
            GetThisUICell_Z_Distance(iGameObject.transform, ref minZpos, ref maxZpos, iForEachOrderInLayer_Available_Z_Distance);

            // The allowed range is -limit to 0; with limit 10, a minimum of -12 or any positive
            // maximum logs the error.
            if (minZpos < -iForEachOrderInLayer_Available_Z_Distance || maxZpos > 0)
            {
               
                Debug.LogError("------------------------");
                Debug.LogError("UI Prefab：[ " + iGameObject.name + " ]超過合理Z軸範圍，(合理範圍：-" + iForEachOrderInLayer_Available_Z_Distance + "~ 0 )，目前 ：" + minZpos + " ~ " + maxZpos);
            }
        }

        private static void Check_Scale(GameObject iGameObject)
        {
            List<Transform> list_RoleImgObj = new List<Transform>();
            // Collects every descendant depth-first through Utility.
            Utility.DFS_DepthFirstSearchAllChildren(iGameObject.transform, ref list_RoleImgObj);

            foreach (Transform cGameObjChecked in list_RoleImgObj)
            {
                // A scale other than one only warns on nodes that have children, since there it
                // changes a whole subtree.
                if (cGameObjChecked.transform.localScale != Vector3.one && cGameObjChecked.transform.childCount > 0)
                {
                    Debug.LogWarning("UI Prefab：" + iGameObject.name + "，底下的階層物件：" + cGameObjChecked.name + "，目前scale 數值：" + cGameObjChecked.transform.localScale + " ,scale 建議為 1，路徑：" + Utility.GetTransformPath(iGameObject.transform, cGameObjChecked.transform));
                }

                // The upper bound reuses the z-distance constant, 10, so any axis below 0.1 or
                // above 10 warns, again only on nodes with children.
                if (   cGameObjChecked.transform.localScale.x > Const_ForEachOrderInLayer_Available_Z_Distance
                    || cGameObjChecked.transform.localScale.x < 0.1f 
                    || cGameObjChecked.transform.localScale.y > Const_ForEachOrderInLayer_Available_Z_Distance
                    || cGameObjChecked.transform.localScale.y < 0.1f 
                    || cGameObjChecked.transform.localScale.z > Const_ForEachOrderInLayer_Available_Z_Distance
                    || cGameObjChecked.transform.localScale.z < 0.1f)
                {
                    if (cGameObjChecked.transform.childCount > 0)
                    {
                        Debug.LogWarning("UI Prefab：" + iGameObject.name + "，底下的階層物件：" + cGameObjChecked.name + "，目前scale 數值：" + cGameObjChecked.transform.localScale + " ,scale 數值與1相差太大，scale：" + cGameObjChecked.transform.localScale + "，路徑：" + Utility.GetTransformPath(iGameObject.transform, cGameObjChecked.transform));
                    }
                }
            }
        }

        public static void Check_MissingScript(GameObject iGameObject)
        {

        }


        private static void CheckUI_initSpecialPos(GameObject iGameObject)
        {
            // Only direct children are checked. Each must stretch to its parent, with anchors from
            // 0 to 1, and have both offsetMin and offsetMax equal to the off-screen constant.
            foreach (Transform cTransofrm in iGameObject.transform)
            {

                if (
                        (cTransofrm.gameObject.GetComponent<RectTransform>().anchorMin != Vector2.zero)||
                        (cTransofrm.gameObject.GetComponent<RectTransform>().anchorMax != Vector2.one) ||
                        (cTransofrm.gameObject.GetComponent<RectTransform>().offsetMin != Const_RectTransform_OutScreen_localPosition) ||
                        (cTransofrm.gameObject.GetComponent<RectTransform>().offsetMax != Const_RectTransform_OutScreen_localPosition)
                   )
                {
                    // The message shows the expected Left, Top, Right and Bottom values, built
                    // from the constant's x with signs flipped.
                    string errorMessage = string.Format("prefab : {0} ,底下的動畫控制物件{1}/{2}  ,RectTransform必須設定為stretch ,  Left {3} , Top {4}  , Right {5} , Bottom {6}",
                                                         iGameObject.name, iGameObject.gameObject.name, cTransofrm.gameObject.name, Const_RectTransform_OutScreen_localPosition.x, -Const_RectTransform_OutScreen_localPosition.x, -Const_RectTransform_OutScreen_localPosition.x, Const_RectTransform_OutScreen_localPosition.x);
                    Debug.LogError(errorMessage);
                }
            }
        }


        //-----------Check UI 相關-----------

        /// <summary>
        /// 判斷 ui prefab 是否存在 動畫10
        /// </summary>
        /// <param name="iPrefabRoot"></param>
        /// <returns></returns>
        public static bool IsHaveUiAnim_Bringin(GameObject iPrefabRoot)
        {
            // Looks for the bring-in state named after the root's first child.
            return IsHaveAnim(iPrefabRoot, GetAnimBringIn_StateName(iPrefabRoot.transform.GetChild(0).gameObject));
        }

        /// <summary>
        /// 判斷 ui prefab 是否存在 收合動畫
        /// </summary>
        /// <param name="iPrefabRoot"></param>
        /// <returns></returns>
        public static bool IsHaveUiAnim_Dismiss(GameObject iPrefabRoot)
        {
            return IsHaveAnim(iPrefabRoot, GetAnimDismiss_StateName(iPrefabRoot.transform.GetChild(0).gameObject));
        }


        private static bool IsHaveAnim(GameObject iPrefabRoot, string iStateName)
        {
            // A root with more or fewer than one child is treated as having no animation.
            if (iPrefabRoot.transform.childCount != 1)//原則上一個prefab只能放一個Panel Gameobject
            {
                return false;
            }

            GameObject animationTarget = iPrefabRoot.transform.GetChild(0).gameObject;//控制動畫的物件
            if (animationTarget.GetComponent<Animator>() == null)
            {
                return false;
            }

            Animator animRoot = animationTarget.GetComponent<Animator>();

            // Only layer 0 of the child's Animator is searched, by the hashed state name.
            return animRoot.HasState(0, Animator.StringToHash(iStateName));
        }

        #region  Canvas Plane設定
        /// <summary>
        /// 參照 const 的常數設定， 計算 plane distance，計算公式：(camera far -500)/總共幾個可以被使用
        /// </summary>
        /// <param name="iCanvas"></param>
        private static void SetPlaneDistance(Canvas iCanvas)
        {
            // Writes the distance computed from the canvas's sorting order.
            iCanvas.planeDistance = (GetPlaneDistance_ByOrderInLayerNum(iCanvas.gameObject, iCanvas.sortingOrder, iCanvas.sortingLayerName));
        }


        //-----------------
        #region  計算plane distance的三個參數

        /// <summary>
        /// 儲存所有可以使用的Order In Layer (List Unsorted，順序不敢確保)
        /// </summary>
        static int[] m_Adaptive_AllowUI_OrderInLayers = new int[]
        {
            5000,
            1300,
            1200,
            1100,
            1000,
            900,
            800,
            760,
            730,
            700,
            600,
            550,
            500,
            490,
            450,
            428,
            427,
            426,
            425,
            400,
            350,
            300,
            250,
            200,
            100,
            80,
            10
        };
        /// <summary>
        /// 10 is also the last entry of the allowed orders, so a canvas at order 10 logs an error
        /// in GetPlaneDistance_ByOrderInLayerNum.
        /// </summary>
        const int Const_ReservedCameraSpace_Layer = 10;//保留10作為留給2D Camera Farclip overlay

        /// <summary>
        /// A Vector2 built from a Vector3, so z is dropped and the value is (5000, 5000); animated
        /// children must use it as both offsets.
        /// </summary>
        public static readonly Vector2 Const_RectTransform_OutScreen_localPosition = new Vector3(5000f, 5000f);//bringin 到固定位置 要有 position
        /// <summary>
        /// Depth budget for each sorting order: UI inside one prefab must sit between -10 and 0 on
        /// z. It is also UIPrefabProcess's default argument.
        /// </summary>
        const float Const_ForEachOrderInLayer_Available_Z_Distance = 10;//每個Order In Layer 最多可以使用的distance(回convere UI Const.cs 的設計)
        /// <summary>
        /// 找到 指定的OrderInLayerNum，然後回傳對應的plane distance
        /// </summary>
        /// <param name="iOrderInLayerNum"></param>
        /// <returns></returns>
        private static float GetPlaneDistance_ByOrderInLayerNum(GameObject iGameObject, int iOrderInLayerNum, string iSortingLayerName)
        {

            // The reserved order only logs; it still gets a distance below because it appears in
            // the allowed list.
            if (iOrderInLayerNum == Const_ReservedCameraSpace_Layer)
            {
                Debug.LogError("Layer " + iOrderInLayerNum + "為保留Lyaer ，在排定UI Layer時，不可使用");
            }

            // Each allowed order gets an equal, floored slice of the far clip minus 500. For
            // example, farClip 2000 with 27 orders gives (2000 - 500) / 27 = 55.6, floored to 55.
            float distance = Mathf.Floor((Singleton<CameraModule>.Ins.Camera2D.farClipPlane - 500f)
                                     / m_Adaptive_AllowUI_OrderInLayers.Length);

            // The array position, not the order value, sets the distance. With the array
            // descending, order 5000 at index 0 gets 55, and order 10 at index 26 gets 27 × 55 =
            // 1485; an order missing from the list gives index -1 and distance 0.
            int indexInLayerNum = Array.IndexOf(m_Adaptive_AllowUI_OrderInLayers, iOrderInLayerNum);//有可能直接輸入負數
            float finalDistance = (indexInLayerNum + 1) * distance;

            return finalDistance;
        }

        #endregion
        //-----------------
        #endregion

        #region  [特殊 UI 處理] 1. 多語系

        /// <summary>
        /// The default character spacing in 2017_20 - About UGUI Improvment(字的間距)
        /// </summary> 
        [Obsolete("這個方法影響的是 Text 類型的文字轉換翻日文 ， 目前遊戲已全面使用  Font Asset 請使用Language module")]
        public static void TextTranslate(GameObject iGameObject_ChangeAllChild, Hashtable iTranslateHash)
        {

            // A null table leaves every text unchanged.
            if (iTranslateHash == null)
            {
                return;
            }

            // Inactive children are included; each Text whose current string is a key in the table
            // gets the mapped value, and the rest keep theirs.
            Text[] txts = iGameObject_ChangeAllChild.GetComponentsInChildren<Text>(true);
            for (int len1 = 0; len1 < txts.Length; len1++)
            {
                if (iTranslateHash[txts[len1].text] == null)
                {
                    continue;
                }

                txts[len1].text = (string)iTranslateHash[txts[len1].text];
            }
        }
        #endregion

       
        #region  [特殊 UI 處理] 1. 必須遵守的命名規則
        private static void CheckOneChild(GameObject iGameObject)
        {

        }
        #endregion



        #region [Checker] Prefab Object UI Hierarchy Check - 檢查UI Prefab階層規則
        /// <summary>
        /// /// 規則： prefab第1個child，只限制是會動的動畫 ，EX : AniRoot
        /// </summary>
        /// <param name="iGameObject"></param>
        private static void Check_Canvas_Setting(GameObject iGameObject)
        {

            //檢察所有prefab 都要有 Canvas元件 ，讓省去prefab 底下的子層為Canvas ，最後如果要微調，可以在prefab 外面包一層Canvas在微調設計
            Canvas iCanvas = iGameObject.GetComponent<Canvas>();
            // Each rule logs an error, and checking goes on to the next rule.
            if (iCanvas == null)
            {
                Debug.LogError("prefab最上層必須帶有Canvas元件  ,prefab： " + iGameObject.name);
            }

            if (iCanvas.enabled == false)
            {
                Debug.LogError("prefab最上層Canvas元件必須啟用(enable)  ,prefab： " + iGameObject.name);
            }


            CanvasScaler iCanvasScaler = iGameObject.GetComponent<CanvasScaler>();
            if (iCanvasScaler == null)
            {
                Debug.LogError("prefab最上層必須帶有CanvasScaler元件  ,prefab：  " + iGameObject.name);
            }

            if (iCanvasScaler.enabled == false)
            {
                Debug.LogError("prefab最上層CanvasScaler元件 必須啟用(enable)  ,prefab：  " + iGameObject.name);
            }

            // Required scaler settings: MatchWidthOrHeight screen mode, ScaleWithScreenSize, match
            // 0 (width) and the project's default reference resolution.
            if (iCanvasScaler.screenMatchMode != CanvasScaler.ScreenMatchMode.MatchWidthOrHeight)
            {
                Debug.LogError("prefab最上層CanvasScaler元件screenMatchMode必須選擇 ： MatchWidthOrHeight   ,prefab：  " + iGameObject.name);
            }

            if (iCanvasScaler.uiScaleMode != CanvasScaler.ScaleMode.ScaleWithScreenSize)
            {
                Debug.LogError("prefab最上層CanvasScaler元件uiScaleMode必須選擇 ： ScaleWithScreenSize  ,prefab：  " + iGameObject.name);
            }

            if (iCanvasScaler.matchWidthOrHeight != 0)
            {
                Debug.LogError("prefab最上層CanvasScaler元件Match必須是 ： 0  ,prefab：  " + iGameObject.name);
            }

            if (iCanvasScaler.referenceResolution != RPS_Const.defaulResolution)
            {
                Debug.LogError("prefab最上層CanvasScaler元件referenceResolution必須是 " + RPS_Const.defaulResolution + "   ,prefab：  " + iGameObject.name);
            }



            GraphicRaycaster iGraphicRaycaster = iGameObject.GetComponent<GraphicRaycaster>();
            if (iGraphicRaycaster == null)
            {
                Debug.LogError("prefab最上層必須帶有_GraphicRaycaster元件  , prefab：" + iGameObject.name);
            }

            if (iGraphicRaycaster.enabled == false)
            {
                Debug.LogError("prefab最上層_GraphicRaycaster元件 必須啟用(enable)  , prefab：" + iGameObject.name);
            }
            // The raycaster must ignore reversed graphics.
            if (iGraphicRaycaster.ignoreReversedGraphics == false)
            {
                Debug.LogError("prefab最上層GraphicRaycaster元件ignoreReversedGraphics必須勾選 , prefab：" + iGameObject.name);
            }
        }


        private static void Check_CanvasInheritSetting(GameObject iGameObject)
        {

            // GetComponents looks at the root object only, not its descendants; any canvas there
            // that overrides sorting must be on the normal layer with an allowed order.
            Canvas[] iCanvas = iGameObject.GetComponents<Canvas>();
            for (int len1 = 0; len1 < iCanvas.Length; len1++)
            {
                if (iCanvas[len1].overrideSorting == true)
                {
                    if (CheckUILayerNameAnd_OrderInLayers(iCanvas[len1]) == false)
                    {
                        Debug.LogError("如果Canvas底下的children有掛Canvas，children Canvas必定為只能繼承，不能使用overwrite ： " + iGameObject.name);
                    }
                }
            }
        }

        /// <summary>
        /// 判斷Text元件是不是 InputField元件的 containt，如果是的話就忽略檢察
        /// </summary>
        /// <param name="iRootGameObject"></param>
        /// <param name="iBeCheckedTextGameObject"></param>
        /// <returns></returns>
        private static bool isTextOfInputField(GameObject iRootGameObject, Text iBeCheckedTextGameObject)
        {
            bool pass = false;
            // Searches every InputField under the root, inactive ones included, for one that uses
            // this Text as its text or placeholder.
            InputField[] allInputComponent = iRootGameObject.GetComponentsInChildren<InputField>(true);
            for (int len1 = 0; len1 < allInputComponent.Length; len1++)
            {
                if (allInputComponent[len1].textComponent == iBeCheckedTextGameObject || allInputComponent[len1].placeholder == iBeCheckedTextGameObject)
                {
                    pass = true;
                }
            }
            return pass;
        }

        /// <summary>
        ///  將prefab 中的文字都設定好，不會因為字太長而超出改變大小
        /// </summary>
        /// <param name="iGameObject"></param>
        private static void Modify_TextComponent(GameObject iGameObject)
        {
            // Forces horizontal overflow on every Text, inactive ones included, so long strings
            // extend instead of wrapping.
            Text[] allText = iGameObject.GetComponentsInChildren<Text>(true);

            for (int cPrefabIndex = 0; cPrefabIndex < allText.Length; cPrefabIndex++)
            {
                if (allText[cPrefabIndex].horizontalOverflow != HorizontalWrapMode.Overflow)
                {
                    allText[cPrefabIndex].horizontalOverflow = HorizontalWrapMode.Overflow;
                }
            }

        }
        private static void Check_TextComponent(GameObject iGameObject)
        {
            Text[] allText = iGameObject.GetComponentsInChildren<Text>(true);
          
            for (int cPrefabIndex = 0; cPrefabIndex < allText.Length; cPrefabIndex++)
            {
                // Input-field texts are exempt from the rich-text rule; every other Text must
                // support it.
                if (isTextOfInputField(iGameObject, allText[cPrefabIndex]) == false && allText[cPrefabIndex].supportRichText == false)
                {
                    Debug.LogError(iGameObject.name + "底下的" + allText[cPrefabIndex].name + ", 只要是Text元件 目前規範 需要支援 RichText");
                }

                if (TeldatiaDefineStatic.UI_TextCheckMode == true)//只有測試模式才會顯示沒有設定文字
                {
                    // In check mode every Text is overwritten with a red marker, so any text that
                    // code never sets stays visibly flagged.
                    allText[cPrefabIndex].text = "<color=red>x沒設定文字x</color>";//初始設定，如果有設定，會被程式覆蓋掉，如果沒有程式初步化，就會出現錯誤
                }

            }
        }


        #endregion


        #region Canvas繼承
        /// <summary>
        /// 如果不override child Canvas Order in Layer，則Child Canvas Layer Order設定相同
        /// </summary>
        /// <param name="iCanvas"></param>
        /// <param name="iGameObject"></param>
        private static void SetInheritSortingOrder_TheSame(Canvas iCanvas, GameObject iGameObject)
        {
        }


        /// <summary>
        /// 找到UI物件距離根物件的相對深度
        /// </summary>
        /// <param name="iPrefabRootTransform"></param>
        private static void GetThisUICell_Z_Distance(Transform iPrefabRootTransform, ref float iRef_MinZpos, ref float iRef_MaxZpos, float iForEachOrderInLayer_Available_Z_Distance)
        {
            //一個一個物件檢察
            List<Transform> allChild = new List<Transform>();
            // For each descendant, the z offset relative to the root is computed, flagged when it
            // falls outside -limit to 0, and folded into the min/max range.
            Utility.DFS_DepthFirstSearchAllChildren(iPrefabRootTransform, ref allChild);

            List<Cell_Z_DistanceCheck_error> list_Holder = new List<Cell_Z_DistanceCheck_error>();
            foreach (Transform cTransform in allChild)
            {
                float zOffset = 0;
                Calculate_Global_Z_Distance(iPrefabRootTransform, cTransform, ref zOffset);

                //只要有問題  ，就被放到pool
                if (Mathf.Abs(zOffset) > iForEachOrderInLayer_Available_Z_Distance || zOffset > 0)
                {
                    //超出範圍的訊息
                    list_Holder.Add(new Cell_Z_DistanceCheck_error() { transform = cTransform, zValue = zOffset });
                }

                //計算該 Prefab 移動範圍
                if (iRef_MaxZpos < zOffset)
                {
                    iRef_MaxZpos = zOffset;
                }

                if (iRef_MinZpos > zOffset)
                {
                    iRef_MinZpos = zOffset;
                }
            }

            // Flagged nodes that have a flagged ancestor are not reported, so only the topmost
            // out-of-range node in each branch is logged.
            foreach (Cell_Z_DistanceCheck_error cTransError in list_Holder)
            {
                bool isParentChildRelation = false;
                foreach (Cell_Z_DistanceCheck_error cTransParentError in list_Holder)
                {
                    // Hash codes are compared to skip pairing a node with itself.
                    if (cTransError.transform.GetHashCode() != cTransParentError.transform.GetHashCode())
                    {
                        // Walks up from cTransError and comes back true if cTransParentError is
                        // one of its ancestors.
                        CheckParentChildRelation(cTransParentError.transform, cTransError.transform, ref isParentChildRelation);
                    }


                    if (isParentChildRelation)
                    {
                        break;
                    }
                }

                //過濾掉已經顯示的其中ㄧ個
                if (isParentChildRelation)
                {
                    continue;
                }
                else
                {
                    Debug.LogError("UI Prefab：" + iPrefabRootTransform.gameObject.name +
                                   "的[ " + cTransError.transform.name + " ]超出整個Prefab可用的Z軸深度範圍( -" + iForEachOrderInLayer_Available_Z_Distance + " ~ 0 )" +
                                   "\n 整體深度：" + cTransError.zValue + " , 路徑：" + Utility.GetTransformPath(iPrefabRootTransform, cTransError.transform));
                    continue;
                }
            }
        }

        /// <summary>
        /// 判斷 iChild 物件，在父子關係裡面，是否為iParentTransform的子物件
        /// </summary>
        /// <param name="iParentTransform"></param>
        /// <param name="iChild"></param>
        /// <returns></returns>
        private static void CheckParentChildRelation(Transform iParentTransform, Transform iChild, ref bool iTorF)
        {

            // The recursion climbs iChild.parent until it meets iParentTransform, giving true, or
            // runs past the top, giving false.
            if (iParentTransform == iChild)
            {
                iTorF = true;
                return;

            }

            if (iChild == null)
            {
                iTorF = false;
                return;
            }

            CheckParentChildRelation(iParentTransform, iChild.parent, ref iTorF);
        }

        /// <summary>
        /// 在整個prefab中，遞迴到最root物件所造成的差異(global 狀態下的高低位置訊息)
        /// </summary>
        /// <param name="iPrefabRootTransform"></param>
        /// <param name="iTargetTransform"></param>
        /// <param name="iRef_Final_Z_Offset"></param>
        private static void Calculate_Global_Z_Distance(Transform iPrefabRootTransform, Transform iTargetTransform, ref float iRef_Final_Z_Offset)
        {
            // Reaching the root ends the walk, and the root's own z is never added.
            if (iPrefabRootTransform == iTargetTransform)
            {
                return;
            }

            // A null parent before the root is reached means the target is outside the prefab;
            // this is logged and the walk stops.
            if (iTargetTransform == null)
            {
                Debug.LogError("iPrefabRootTransform 與 iTargetTransform 沒有父子關係");
                return;
            }

            if (iTargetTransform.GetComponent<RectTransform>() != null)//Edit Tool
            {
                Transform find = iTargetTransform;
                bool findParentCameraTransform = false;//是否有camera 父類存在
                // Nodes that sit under a Camera below the root are skipped entirely.
                while (find != iPrefabRootTransform)
                {
                    if (find.GetComponent<Camera>() != null)
                    {
                        findParentCameraTransform = true;
                        break;
                    }
                    else
                    {
                        find = find.parent;
                    }
                }

                if (findParentCameraTransform)
                {//如果有 camera parent 下面自然不需要檢察
                    return;
                }

                RectTransform targetRect = iTargetTransform.GetComponent<RectTransform>();
                targetRect.localPosition = new Vector3(targetRect.localPosition.x, targetRect.localPosition.y, 0);//reset position.z
                iRef_Final_Z_Offset = iRef_Final_Z_Offset + targetRect.localPosition.z;
            }
            else
            {
                // Objects without a RectTransform only warn and then go through the same z
                // handling as UI objects.
                Debug.LogWarning("Game Object : " + iTargetTransform.name + "，沒有RectTransform(UI物件全都需要帶有RectTransform");
                iTargetTransform.localPosition = new Vector3(iTargetTransform.localPosition.x, iTargetTransform.localPosition.y, 0);//reset position.z
                iRef_Final_Z_Offset = iRef_Final_Z_Offset + iTargetTransform.localPosition.z;
            }

            //非編輯狀態
            if (iTargetTransform.GetComponent<BtnClickEvent>() != null)
            {
                // Any BtnClickEvent met on the walk is logged and destroyed, so this check also
                // changes the instance.
                Debug.LogError("Game Object : " + iTargetTransform.name + "，原始視覺給的prefab不會掛有 click腳本：BtnClickEvent.cs，已自動移除");
                UnityEngine.Object.Destroy(iTargetTransform.GetComponent<BtnClickEvent>());
            }

            //遞迴
            Calculate_Global_Z_Distance(iPrefabRootTransform, iTargetTransform.parent, ref iRef_Final_Z_Offset);

        }




        private static void Check_Camera_Z_DistanceIsEnough()
        {
            // layers refers to the shared static array, so this in-place descending sort changes
            // the order GetPlaneDistance_ByOrderInLayerNum uses. The far clip then becomes 27 ×
            // (10 + 1) + 1 + RPS_Const.Default_ReservedCameraSpaceInLayers, that is 298 plus the
            // reserved space.
            int[] layers = m_Adaptive_AllowUI_OrderInLayers;
            //--sort------
            Array.Sort(layers, delegate (int x, int y)
            {
                if (x > y)
                { return -1; }
                else
                {
                    return 1;
                }
            });
            //------------

            //加總所有UI 的 Z軸
            float ForEach_LayerFartTotalSpace = (m_Adaptive_AllowUI_OrderInLayers.Length) * (Const_ForEachOrderInLayer_Available_Z_Distance + 1);
            //將這些Z數值轉存到 camera2D使用之
            Singleton<CameraModule>.Ins.Camera2D.farClipPlane = ForEach_LayerFartTotalSpace + 1 + RPS_Const.Default_ReservedCameraSpaceInLayers;
        }


        /// <summary>
        /// 找到有在正確名單內的Order in Layers
        /// </summary>
        /// <param name="iCanvas"></param>
        /// <returns></returns>
        private static bool CheckUILayerNameAnd_OrderInLayers(Canvas iCanvas)
        {
            // Valid only on the normal sorting layer with an order taken from the allowed list;
            // anything else logs and returns false.
            int iScript_SourceOrder = iCanvas.sortingOrder;
            string iScript_layerName = iCanvas.sortingLayerName;

            switch (iScript_layerName)
            {
                case RPS_Const.normalSortingLayerName:
                    //檢察 他有沒有在Order In List
                    if (Array.IndexOf(m_Adaptive_AllowUI_OrderInLayers, iScript_SourceOrder) >= 0)
                    {
                        return true;
                    }
                    else
                    {
                        Debug.LogError("Prefab：" + iCanvas.gameObject.name + " Order in Layer的數值：" + iScript_SourceOrder + " ,尚未定義這個數值");
                        return false;
                    }

                default:
                    Debug.LogError("Prefab：" + iCanvas.gameObject.name + " SortingLayerName的名稱：" + iScript_layerName + " ,目前只允許 " + RPS_Const.normalSortingLayerName + " 這個Layer");
                    return false;
            }
        }
        #endregion


        #region  [UI編輯 / UI layout組合] 1. 物件轉移
        //  (GameObjectSwap ，Hirarchy中的事後轉移)
        /// <summary>
        ///由於上層功能的更動， 關卡底圖prefab 必須被替換
        /// </summary>
        /// <param name="iOrgGO"></param>
        /// <param name="iNewGO"></param>
        public static void ChangeUIObj(GameObject iOrgGO, GameObject iNewGO)
        {

            // A scale mismatch only logs, and the new object still copies the old one's scale.
            if (iOrgGO.transform.localScale != Vector3.one)
            {
                Debug.LogError("ChangeUIObj時  原始prefab(GameObject)：" + iOrgGO.name + "的scale 需要等於 1");
            }

            if (iNewGO.transform.localScale != Vector3.one)
            {
                Debug.LogError("ChangeUIObj時  新的prefab(GameObject)：" + iNewGO.name + "的scale 需要等於 1");
            }

            // The new object takes the original's parent and its local position, scale and
            // rotation. The original is destroyed along with its children, which this method does
            // not move, and Unity's Destroy takes effect at the end of the frame.
            Transform orgParent = iOrgGO.transform.parent;
            Vector3 localPos = iOrgGO.transform.localPosition;
            Vector3 localScale = iOrgGO.transform.localScale;
            Vector3 localAngle = iOrgGO.transform.localEulerAngles;


            // SetParent keeps the world position by default, so the local values are reassigned
            // right after.
            iNewGO.transform.SetParent(orgParent);
            iNewGO.transform.localPosition = localPos;
            iNewGO.transform.localScale = localScale;
            iNewGO.transform.localEulerAngles = localAngle;
            MonoBehaviour.Destroy(iOrgGO);
        }

        private static void MoveAllChildToNewParent(GameObject iOrgGO, GameObject iNewGO)
        {
            foreach (Transform cChildTransform in iOrgGO.transform)
            {
                // Local values are saved before reparenting and reapplied afterwards, so each
                // child keeps its local layout under the new parent.
                Vector3 C_localPos = cChildTransform.transform.localPosition;
                Vector3 C_localScale = cChildTransform.transform.localScale;
                Vector3 C_localAngle = cChildTransform.transform.localEulerAngles;
                cChildTransform.transform.SetParent(iNewGO.transform);
                cChildTransform.transform.localPosition = C_localPos;
                cChildTransform.transform.localScale = C_localScale;
                cChildTransform.transform.localEulerAngles = C_localAngle;
            }

        }

        #endregion



        #region  [UI動畫] 30_原始預計使用  Sprite 類型的製作動畫的方式 / 執行工具

        /// <summary>
        // 利用Sprite_Endurance_01,Sprite_Endurance_02 的 sprite 轉換所有Image元件的 sprite，
        // 然後每個30(fps)，呼叫一次change，ScaleChange方法到達 設定寬度  )
        /// </summary>
        public static void SetImageFillment(Image iImage, float iRate)
        {

            //這邊的數值  0 是表示 none  1 代表 full
            if (iImage == null)
            {
                Debug.LogError("Image 為空無法執行縮放大小的工作~!! 請檢察~!!");
                return;
            }

            //超出邊界 = > FullSize
            iRate = Mathf.Clamp01(iRate);

            // The rate was clamped to 0–1 just above, so 1.4 becomes 1 and -0.2 becomes 0; the
            // fill component is created on first use.
            UI_ImageSizeFill m_ImgFillment = iImage.GetComponent<UI_ImageSizeFill>();

            if (m_ImgFillment == null)
            {
                m_ImgFillment = InitImgaeFillment(iImage);
            }

            if (m_ImgFillment != null)
            {
                // Applied with no completion callback.
                m_ImgFillment.SetImageSize(iRate, null);
            }
        }



        /// <summary>
        /// 事先初始化 
        /// </summary>
        private static UI_ImageSizeFill InitImgaeFillment(Image iImage, UI_ImageSizeFill.ScaleChangeType iScaleType = UI_ImageSizeFill.ScaleChangeType.Horizontal)
        {
            if (iImage == null)
            {
                Debug.LogError("iImage 為空無法執行縮放大小的工作~!! 請檢察~!!");
                return null;
            }

            // The component is added only if it is missing, but Init runs every time this method
            // is called.
            UI_ImageSizeFill m_ImgFillment = iImage.GetComponent<UI_ImageSizeFill>();

            if (m_ImgFillment == null)
            {
                m_ImgFillment = iImage.gameObject.AddComponent<UI_ImageSizeFill>();
            }

            m_ImgFillment.Init();
            return m_ImgFillment;
        }
        #endregion

    }
}
