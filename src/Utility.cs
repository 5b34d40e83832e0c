using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.IO;
#if UNITY_EDITOR
using UnityEditor;
#endif

public static class Utility {

    private static DateTime mJavaStartTime = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// 這個Function主要解決Shader讀取狀態的問題。
    /// </summary>
    /// <param name="iGameObject"></param>
    public static void ShaderMissing_ReInsert(GameObject iGameObject) {
        if (iGameObject == null) {
            Debug.LogError(" 讀取物件， 是null無法實例化 ");
            return;
        }


        var transformList = new List<Transform>();
        DFS_DepthFirstSearchAllChildren(iGameObject.transform, ref transformList);
        transformList.Add(iGameObject.transform);

        foreach (var item in transformList) {
            Renderer[] r =item.gameObject.GetComponents<Renderer>();

            foreach (Renderer rend in r) {
                Material[] m = rend.sharedMaterials;
                
                string[] shaderNames = new string[m.Length];
                for (int i = 0; i < m.Length; i++) {
                    if (m[i]!=null) {
                        shaderNames[i] = m[i].shader.name;
                    }
                }

            }
        }

    }


	//8法實位元轉顯示文字
	public static string BytesNumberToShowStr (uint iByesNum, bool iShowAll = false) {
		uint BytesCount = iByesNum % 1024;
		uint KBCount = iByesNum / 1024 % 1024;
		uint MBCount = iByesNum / 1048576 % 1024;
		uint GBCount = iByesNum / 1073741824 % 1024;

		if (iShowAll) {
			string outString = string.Empty;
				
			if (GBCount > 0) {
				outString += GBCount + "G";
			}
			if (MBCount > 0) {
				outString += MBCount + "MB";
			}
			if (KBCount > 0) {
				outString += KBCount + "KB";
			}
			if (BytesCount > 0) {
				outString += BytesCount + "Bytes";
			}

			return outString;
		}
		else {
			if (GBCount > 0) {
				return (GBCount + Math.Floor((float)(MBCount * 10) / 1024f) / 10d).ToString (".0") + " G";
			}
			if (MBCount > 0) {
				return (MBCount + Math.Floor((float)(KBCount * 10) / 1024f) / 10d).ToString (".0") + " MB";
			}
			if (KBCount > 0) {
				return KBCount + " KB";
			}

			return BytesCount + " Bytes";
		}		
	}

    /// <summary>
    /// 這個method是用來確定執行時，目前裝置的時間(local)
    /// </summary>
    /// <param name="iTimeIn8"></param>
    /// <returns></returns>
    public static DateTime TimeIn8ConvertToLocalTimeZoneTime(DateTime iTimeIn8) {
        TimeSpan localTime = DateTime.Now - DateTime.UtcNow;

        DateTime time = iTimeIn8 - new TimeSpan(8, 0, 0);
        time += localTime;
        return time;
    }

    public static string GetTextByNewLineSymbol(this string iOrgExcelText) {
        string outText =  iOrgExcelText.Replace("#", Environment.NewLine);

        Regex reg = new Regex("<(S*?)[^>]*>.*?|<.*? />");//type A

        for (Match item = reg.Match(outText); item.Success; item = item.NextMatch()) {
            outText = outText.Replace(item.Value, item.Value.Replace(Environment.NewLine,"#"));
        }


        return outText;
    }


    public static string JsonConvert2Language(string iOrgExcelText) {
        string outText = iOrgExcelText;
        try {
            Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(iOrgExcelText.Trim());

            if (jobj[eLanguageCode.zhtw.ToString()] != null) {
                outText = GetTextByNewLineSymbol((string)jobj[eLanguageCode.zhtw.ToString()]);
            }
            if (jobj[eLanguageCode.enus.ToString()] != null) {
                outText = GetTextByNewLineSymbol((string)jobj[eLanguageCode.enus.ToString()]);
            }
            if (jobj[LanguageModule.CurrentLanguageCodeString] != null) {
                outText = GetTextByNewLineSymbol((string)jobj[LanguageModule.CurrentLanguageCodeString]);
            }
        }
        catch {
            outText = iOrgExcelText;
        }

        return outText;
    }


    public static FieldInfo[] GetFieldInfos_AndCheckFieldNames_Settings(Type iClassType, string[] iFieldNames) {

        List<FieldInfo> outFieldInfos = new List<FieldInfo>();

        foreach (var item in iFieldNames) {
            FieldInfo tempFieldInfo = iClassType.GetField(item);
            outFieldInfos.Add(tempFieldInfo);
        }

        return outFieldInfos.ToArray();
    }




    /// <summary>
    /// 用key來找Json底下的value
    /// </summary>
    /// <param name="iKey"></param>
    /// <param name="iJson"></param>
    /// <returns></returns>
    public static string jsonKeyToValue(string iKey, string iJson) {
        string outString = string.Empty;
        try {
            Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(iJson.Trim());
            Newtonsoft.Json.Linq.JToken temp = jobj[iKey];
            if (temp == null) {
                outString = string.Empty;
            }
            else {
                outString = (string)jobj[iKey];
            }
        }
        catch {
            outString = string.Empty;
        }
        return outString;
    }

    /// <summary>
    /// 把Excel會出現的換行符號，改成code可以判讀的#號
    /// </summary>
    /// <param name="outText"></param>
    /// <returns></returns>
    public static string GetTextConvertToNewLineSymbol(string iOrgExcelText) {
        iOrgExcelText = iOrgExcelText.Replace("\r\n", "#");
        iOrgExcelText = iOrgExcelText.Replace("\n", "#");
        return iOrgExcelText;
    }

	public static string GetAutoNewLineString(this string iString, float iPixLimit, Font iFont, out int oLineCount) {		
		List<int> ResultList = new List<int> ();
		Regex reg = new Regex("<(S*?)[^>]*>.*?|<.*? />");//type A

		for (Match item = reg.Match(iString); item.Success; item = item.NextMatch()) {
			for (int i = 0; i < item.Length; i++) {
				int charIndex = item.Index;
				charIndex += i;

				ResultList.Add(charIndex);
			}	
		}
			oLineCount = 0;
		GUIStyle iStyle = new GUIStyle ();
		GUIContent iContent = new GUIContent ();
		iStyle.font = iFont;

		string orgText = string.Empty;
		string curText = string.Empty;
		string iChar = string.Empty;
		for (int i = 0; i < iString.Length; i++) {	
			iChar = iString.Substring (i, 1);
			if (iChar == "\r\n" || iChar == "\n" ) {
				curText += iChar;
				oLineCount++;
				orgText += curText;
				curText = string.Empty;
				iContent.text = string.Empty;
			} else {
				if (!ResultList.Contains(i)) {//正常Unicode文字
					iContent.text += iChar;
				}


				if (iStyle.CalcSize (iContent).x > iPixLimit) {
					curText += "\r\n";
					oLineCount++;
					orgText += curText;
					curText = iChar;
					iContent.text = iChar;
				} else {
					curText += iChar;
				}
			}

		}
			orgText += curText;
			oLineCount++;
			return orgText;


	}


    public static void DestroyAllChlid(Transform iParent) {
        if (iParent.childCount > 0) {
            for (int i = 0; i < iParent.childCount; i++) {
                UnityEngine.Object.Destroy(iParent.GetChild(i).gameObject);
            }
        }
    }

    public static void AddChild_OnlyMe(this GameObject iChild, GameObject iRoot) {
        for (int i = 0; i < iRoot.transform.childCount; i++) {
            GameObject curGO = iRoot.transform.GetChild(i).gameObject;
            if (curGO != iChild) {
                GameObject.Destroy(curGO);
            }
        }
        AddChild_Stretch(iChild, iRoot, false, false);

    }


    /// <summary>
    /// 會清你全部的stretch 設定以及 localPosition設為0
    /// </summary>
    /// <param name="iChild"></param>
    /// <param name="iRoot"></param>
    public static void AddChild(this GameObject iChild, GameObject iRoot, bool iToFirstOneChild = false) {
        AddChild_Stretch(iChild, iRoot, false, iToFirstOneChild);
    }

    public static void AddChild_FullScreenAnchor(GameObject iChild, GameObject iRoot) {
        if (iRoot == null) {
            Debug.LogError("Utility腳本中AddChild的方法，傳入的 GameObject iRoot 已經是Null，Child名稱：" + iChild.name);
            return;
        }
        iChild.GetComponent<Transform>().SetParent(iRoot.transform);

        RectTransform iChildRect = iChild.GetComponent<RectTransform>();
        if (iChildRect != null) {
            if (iRoot.GetComponent<LayoutGroup>() == null) {
                iChildRect.anchorMin = new Vector2(0f, 0f);
                iChildRect.anchorMax = new Vector2(1f, 1f);

                iChildRect.offsetMin = new Vector2(0f, 0f);
                iChildRect.offsetMax = new Vector2(0f, 0f);
                iChildRect.localPosition = new Vector3(iChildRect.localPosition.x, iChildRect.localPosition.y, 0f);
            }
            else {
                iChildRect.localPosition = new Vector3(iChildRect.localPosition.x, iChildRect.localPosition.y, 0f);
            }
        }
        else {
            iChild.transform.localPosition = Vector3.zero;
        }

        iChild.transform.localEulerAngles = Vector3.zero;
        iChild.transform.localScale = Vector3.one;
    }


    /// <summary>
    /// 會清你全部的stretch 設定以及 localPosition設為0
    /// </summary>
    /// <param name="iChild"></param>
    /// <param name="iRoot"></param>
    public static void AddChild_Stretch(this GameObject iChild, GameObject iRoot, bool iEnableStretch = true, bool iToFirstOneChild = false) {
        if (iRoot == null) {
            Debug.LogError("Utility腳本中AddChild的方法，傳入的 GameObject iRoot 已經是Null，Child名稱：" + iChild.name);
            return;
        }
        RectTransform iChildRect = iChild.GetComponent<RectTransform>();

        Vector2 org_localPosition = Vector2.zero;
        Vector2 org_sizeDelta = Vector2.zero;
        if (iChildRect != null) {
            org_localPosition = iChildRect.localPosition;
            org_sizeDelta = iChildRect.sizeDelta;
        }
        iChild.GetComponent<Transform>().SetParent(iRoot.transform);

        if (iToFirstOneChild) {
            iChild.transform.SetSiblingIndex(0);
        }

        if (iChildRect != null) {
            if (iRoot.GetComponent<LayoutGroup>() == null) {
                if (iChildRect.anchorMin.x == iChildRect.anchorMax.x && iChildRect.anchorMin.y == iChildRect.anchorMax.y) {
                    if (iChildRect.anchorMin.x == 0.5f && iChildRect.anchorMax.x == 0.5f && iChildRect.anchorMin.y == 0.5f && iChildRect.anchorMax.y == 0.5f) {
                        //其中一種支援狀態就是(0.5 , 0.5), anchorMin的x,y,anchorMax的x,y全都等於0.5
                        //判斷皆上述成立就不做事
                    }
                    else {
                        Debug.LogWarning("使用Utility.AddChild Function時，Child anchor的Min、Min，必須都設定成(0.5 , 0.5)" + (",Game object：    " + iChild.name + "，已強制改為(0.5 , 0.5)"));
                        iChildRect.anchorMin = new Vector2(0.5f, 0.5f);
                        iChildRect.anchorMax = new Vector2(0.5f, 0.5f);
                    }
                    //這行是保險用的，看到Console帶出來的圖片物件的name再回來看是哪張圖穿越到Z不等於0的狀態


                    iChildRect.localPosition = new Vector3(iChildRect.localPosition.x, iChildRect.localPosition.y, 0f);
                    iChildRect.anchoredPosition = Vector2.zero;
                }
                else if (iChildRect.anchorMin.x == 0 && iChildRect.anchorMin.y == 0 && iChildRect.anchorMax.x == 1 && iChildRect.anchorMax.y == 1) {
                    //另一種支援狀態就是 全螢幕拉伸
                    if (iEnableStretch == false) {
                        Debug.LogWarning("使用Utility.AddChild Function時，Child不能是伸縮座標," + ("Game object：    " + iChild.name));
                    }

                    iChildRect.offsetMin = new Vector2(0f, 0f);
                    iChildRect.offsetMax = new Vector2(0f, 0f);
                    //這行是保險用的，看到Console帶出來的圖片物件的name再回來看是哪張圖穿越到Z不等於0的狀態
                    iChildRect.localPosition = new Vector3(iChildRect.localPosition.x, iChildRect.localPosition.y, 0f);
                }
                else {
                    //如果都不是以上兩個狀態call Debug
                    if (iEnableStretch == false) {
                        Debug.LogWarning("使用Utility.AddChild Function時，Child不能是伸縮座標," + ("Game object：    " + iChild.name));
                    }

                    iChildRect.localPosition = new Vector3(org_localPosition.x, org_localPosition.y, 0);
                    iChildRect.sizeDelta = org_sizeDelta;
                }
            }
            else {
                iChildRect.localPosition = new Vector3(iChildRect.localPosition.x, iChildRect.localPosition.y, 0f);
            }


            if (iChildRect.pivot != new Vector2(0.5f, 0.5f)) {
                Debug.LogWarning("使用Utility.AddChild Function時，Child的pivot必須設定成(0.5 , 0.5)" + (",Game object：    " + iChild.name + "，已強制改為(0.5 , 0.5)"));
                iChildRect.pivot = new Vector2(0.5f, 0.5f);
            }
        }
        else {
            iChild.transform.localPosition = Vector3.zero;
        }

        iChild.transform.localEulerAngles = Vector3.zero;
        iChild.transform.localScale = Vector3.one;
    }

    public static IList CreateGenericListWithType(string iClassName) {
        Type TempClassType = Type.GetType(iClassName);

        Type tempShowClassType = typeof(List<>).MakeGenericType(TempClassType);
        IList tempShowList = (IList)Activator.CreateInstance(tempShowClassType);

        return tempShowList;
    }


	public static string GetMD5String(string iString){
		UTF8Encoding ue= new UTF8Encoding ();
		byte[] bytes = ue.GetBytes (iString);
		return GetMD5String (bytes);
	}

	public static string GetMD5String(byte[] iBytesArray){
		MD5CryptoServiceProvider md5=new MD5CryptoServiceProvider ();

		byte[] output = md5.ComputeHash (iBytesArray);
		string retString=string.Empty;
		for (int i=0;i<output.Length;i++) {
			retString += Convert.ToString (output [i], 16).PadLeft(2, '0');
		}
		string iFinalMd5String=retString.PadLeft (32, '0');

		return iFinalMd5String;
	}

	public static void DFS_DepthFirstSearchAllChildren(Transform iTargetTransform, ref List<Transform> iRef_TransformList) {
		foreach (Transform childTransform in iTargetTransform) {
			iRef_TransformList.Add(childTransform);
			DFS_DepthFirstSearchAllChildren(childTransform, ref iRef_TransformList);
		}
	}

	public static string GetTransformPath(Transform iRootTransform, Transform iTargetTransform) {
		string iPath = string.Empty;
		_GetTransformPath(iRootTransform, iTargetTransform, ref  iPath);
		return iPath;
	}
	static void _GetTransformPath(Transform iRootTransform, Transform iTargetTransform, ref  string iRef_Path) {
		if (iRootTransform == iTargetTransform) {
			return;
		}
		if (iTargetTransform == null) {
			Debug.LogError(iRootTransform + " 與  + iTargetTransform  沒有父子關係");
			return;
		}
		iRef_Path = iTargetTransform.gameObject.name + (iRef_Path == string.Empty ? iRef_Path : "/" + iRef_Path);
		_GetTransformPath(iRootTransform, iTargetTransform.parent, ref  iRef_Path);
	}

    //這個Function - Utility.ConvertActionToActionObj<T>()，僅支援一個參數的泛型轉換
    /// <summary>
    /// 這個Function - Utility.ConvertActionToActionObj<T>()，僅支援一個參數的泛型轉換。(正確轉換成Action<type>類型)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="iActionT"></param>
    /// <returns></returns>
    public static Action<object> ConvertActionToActionObj<T>(Action<T> iActionT) {
        if (iActionT == null) {
            return null;
        }

        return new Action<object>((o) => {
            iActionT((T)o);
        });
    }


    public static Action<bool, object> ConvertActionToActionObjWithBool<T>(Action<bool, T> iActionT) {
        if (iActionT == null) {
            return null;
        }

        return new Action<bool, object>((b, o) => {
            iActionT(b, (T)o);
        });
    }

    public static Action<object> ConvertActionToActionObjT<T>(Action<T> iActionT) {
        if (iActionT == null) {
            return null;
        }

        return new Action<object>((o) => {
            iActionT((T)o);
        });
    }
    public static Action<int, object> ConvertActionToActionObjWithInt<T>(Action<int, T> iActionT) {
        if (iActionT == null) {
            return null;
        }

        return new Action<int, object>((b, o) => {
            iActionT(b, (T)o);
        });
    }

    public static Action<Vector2, float, object> ConvertActionToActionObjWithBoolFloat<T>(Action<Vector2, float, T> iActionT) {
        if (iActionT == null) {
            return null;
        }

        return new Action<Vector2, float, object>((v, f, o) => {
            iActionT(v, f, (T)o);
        });
    }

    //用來環繞Index用的方法，當Index大於等於陣列長度時，傳回最前方，反之
    public static int IndexAroundTheBack(int iIndex, int iLength) {
        iIndex %= iLength;
        if (iIndex < 0) {
            iIndex = iLength - Mathf.Abs(iIndex);
        }

        return iIndex;
    }


    public static T DeepClone<T>(T source) {
        string jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(source);
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonObject);
    }


    public static void ShowPacketLog(RootPacket iRootPacket, string iOperation) {
    }



    #region Property 用
    public static object GetPropValue(object iMainObj, string iPropName) {
        try {
            return iMainObj.GetType().GetProperty(iPropName).GetValue(iMainObj, null);
        }
        catch {

        }
        return null;
    }
    public static void SetPropValue(object iMainObj, string iPropName, object iValue) {
        iMainObj.GetType().GetProperty(iPropName).SetValue(iMainObj, iValue, null);
    }
    #endregion

    #region Time Convert Server Time To Local Time

    /// <summary>
    /// 輸入一個Long格式的時間，會把他丟還DateTime Type 。This 
    /// </summary>
    /// <param name="iTime"></param>
    /// <returns></returns>
    public static DateTime ServerLongToDateTime(this long iTime) {
        return mJavaStartTime.Add(TimeSpan.FromMilliseconds((double)iTime)).AddHours(RPS_ProjectSettings.Get_TimeZoneHour);
    }

    /// <summary>
    /// 輸入一個DateTime，會把他轉成長整數格式的時間。
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static long DateTimeToServerLong(this DateTime dt) {
        return (long)((new TimeSpan(dt.Ticks) - new TimeSpan(mJavaStartTime.Ticks) - TimeSpan.FromHours(RPS_ProjectSettings.Get_TimeZoneHour)).TotalMilliseconds);
    }
    #endregion

    #region GetGameObjects
    ///傳入的UI路徑使用 '/' 來表示父子關係 UI:"Main/Checkbox/Outline"  '/' 表示上層  iGameObjectNameOrPathArray傳入 "Main","/Checkbox/Outline"
    /// <summary>
    /// ex. 傳入的UI路徑使用 '/' 來表示父子關係 UI:"Main/Checkbox/Outline"  '/' 表示上層  iGameObjectNameOrPathArray傳入 "Main","/Checkbox/Outline"
    /// </summary>
    /// <param name="iRootTransform"></param>
    /// <param name="iGameObjectNameOrPathArray"></param>
    /// <returns></returns>
    public static GameObject[] GetGOs(Hashtable iFindedCache, Transform iRootTransform, string[] iGameObjectNameOrPathArray) {
        if (iRootTransform == null) {
            Debug.LogError("Transfrom is NULL!!!!!");
        }
        List<GameObject> outGameObjects = new List<GameObject>();

        List<Transform> allChildrenTransforms = new List<Transform>();

        for (int i = 0; i < iGameObjectNameOrPathArray.Length; i++) {
            //判斷是否有在快取中
            if (iFindedCache[iRootTransform.gameObject.GetHashCode().ToString() + iGameObjectNameOrPathArray[i]] != null) {
                outGameObjects.Add((GameObject)iFindedCache[iRootTransform.gameObject.GetHashCode().ToString() + iGameObjectNameOrPathArray[i]]);
                continue;
            }

            //快取中沒有，用一般方法取得
            if (iGameObjectNameOrPathArray[i].StartsWith("/")) {
                Transform iSub = iRootTransform.Find(iGameObjectNameOrPathArray[i].Remove(0, 1));
                if (iSub == null) {
                    outGameObjects.Add(null);
                }
                else {
                    outGameObjects.Add(iSub.gameObject);
                }
            }
            else if (iGameObjectNameOrPathArray[i].Contains("/")) {
                Transform iSub = iRootTransform.Find(iGameObjectNameOrPathArray[i]);
                if (iSub == null) {
                    outGameObjects.Add(null);
                }
                else {
                    outGameObjects.Add(iSub.gameObject);
                }
            }
            else {
                if (allChildrenTransforms.Count == 0) {
                    DFS_DepthFirstSearchAllChildren(iRootTransform, ref allChildrenTransforms);
                }
                int _temp = 0;
                Transform finedTarget = null;

                foreach (Transform _item in allChildrenTransforms) {
                    if (_item.gameObject.name == iGameObjectNameOrPathArray[i]) {
                        finedTarget = _item;
                        _temp++;
                    }
                }

                if (_temp > 1) {
                    Debug.LogError("UI [" + iRootTransform.name + "]底下有多個同名的元件:" + iGameObjectNameOrPathArray[i]);
                    outGameObjects.Add(null);
                } else if (_temp == 0) {
                    Debug.LogError("UI [" + iRootTransform.name + "]底下找不到元件:" + iGameObjectNameOrPathArray[i]);
                    outGameObjects.Add(null);
                }
                else {
                    outGameObjects.Add(finedTarget.gameObject);
                }

            }
        }

        for (int i = 0; i < outGameObjects.Count; i++) {
            if (outGameObjects[i] == null) {
                Debug.LogError(iRootTransform.gameObject.name + "執行GetGameObjects(),底下的物件名稱 [" + iGameObjectNameOrPathArray[i] + "]Find到的是NULL");
                continue;
            }

            if (iFindedCache[iRootTransform.gameObject.GetHashCode().ToString() + iGameObjectNameOrPathArray[i]] == null) {
                iFindedCache.Add(iRootTransform.gameObject.GetHashCode().ToString() + iGameObjectNameOrPathArray[i], outGameObjects[i]);
            }
        }



        return outGameObjects.ToArray();
    }

    #endregion

    #region 取得網路狀態

    public static void GetNetworkReachability(Action<NetworkReachability> iTestCompleteCallBack) {
        iTestCompleteCallBack(Application.internetReachability);
    }
    #endregion

    #region UI文字設定


    public static void CloseBestFit(UnityEngine.UI.Text iText) {

        int WantSetFontSize = 14;//預設的文字大小


        //v2.X，5.X版本改成動態字體的用法
        if (iText.resizeTextForBestFit) {
            WantSetFontSize = iText.resizeTextMaxSize;
            iText.resizeTextForBestFit = false;
            iText.fontSize = WantSetFontSize;
        }
        else {

        }



    }


    #endregion




    #region 取得職業圖示



    /// <summary>
    /// 傳入Role，就會幫你傳回傳入路經
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public static string GetJobBadgeAssetID(RoleMain iRoleMain) {
        string iAssetID = iRoleMain.InfoSetting.jobType.jobicon;
        string _ElementType = iRoleMain.ElementSetting.elementType.ToString();

        iAssetID = iAssetID.Replace("{ele}" , _ElementType);
        return iAssetID;
    }

    #endregion
    //尺寸轉換方法
    public static void SetScreenQuality(int iOrg_ScreenW, int iOrg_ScreenH, int iMode) {
        switch (iMode) {
            case 0:
                if (Screen.currentResolution.width != iOrg_ScreenW || Screen.currentResolution.height != iOrg_ScreenH) {
                    Screen.SetResolution(iOrg_ScreenW, iOrg_ScreenH, true);
                }
                break;
            case 1:
                float ratio1 = Utility.GetScreenQualityRatio(iMode);
                int fullScreenResolutionW = (int)((float)(iOrg_ScreenW) * ratio1);
                int fullScreenResolutionH = (int)((float)(iOrg_ScreenH) * ratio1);

                if (Screen.currentResolution.width != fullScreenResolutionW || Screen.currentResolution.height != fullScreenResolutionH) {
                    Screen.SetResolution(fullScreenResolutionW, fullScreenResolutionH, true);
                }
                break;
            case 2:
                float ratio2 = Utility.GetScreenQualityRatio(iMode);
                int nativeScreenResolutionW = (int)((float)(iOrg_ScreenW) * ratio2);
                int nativeScreenResolutionH = (int)((float)(iOrg_ScreenH) * ratio2);

                if (Screen.currentResolution.width != nativeScreenResolutionW || Screen.currentResolution.height != nativeScreenResolutionH) {
                    Screen.SetResolution(nativeScreenResolutionW, nativeScreenResolutionH, true);
                }
                break;
            default:
                Debug.LogError("該螢幕品質mode尚未定義");
                break;
        }
    }

    //FPS轉換方法
    public static void SetScreenFPSLimit(int iMode) {
        switch (iMode) {
            case 0:
                Application.targetFrameRate = 30;
                break;
            case 1:
                Application.targetFrameRate = 18;
                break;
        }
    }

    public static float ScreenQualityRatio {
        get {
            int iMode = PlayerPrefs.GetInt("ScreenQuality_PlayerPrefsKeyss", 0);
            return GetScreenQualityRatio(iMode);
        }
    }

    private static float GetScreenQualityRatio(int iMode) {
        switch (iMode) {
            case 0:
                return 1f;
            case 1:
                return 0.75f;
            case 2:
                return 0.5f;
            default:
                return 1f;
        }
    }

    #region EnumToStrArray

    public static string[] EnumToStrArray<T>() {
        List<string> rtnStr = new List<string>();
        string[] _enumStrArrry = Enum.GetNames(typeof(T));
        foreach (var item in _enumStrArrry) {
            if (item == null) {
                continue;
            }
            string _StrValue = item.ToString().ToLower();
            if (_StrValue != "none" && _StrValue != "max") {
                rtnStr.Add(item.ToString());
            }
        }

        return rtnStr.ToArray();
    }
    #endregion

    /// <summary>
    /// 傳入圖片檔案路徑，回傳圖片Sprite
    /// </summary>
    /// <param name="FilePath"></param>
    /// <param name="PixelsPerUnit">preferredHeight和mPreferredWidth都是以Pixel為單位來指定。且Pixel跟Unit是一對一的。</param>
    /// <returns></returns>
    public static Sprite PngJpgFilePath_ToSprite(string FilePath, float PixelsPerUnit = 100f) {
        Sprite NewSprite = new Sprite();
        Texture2D SpriteTexture = LoadTexture(FilePath);

        if (SpriteTexture == null) {
            return null;
        }
        NewSprite = Sprite.Create(SpriteTexture, new Rect(0, 0, SpriteTexture.width, SpriteTexture.height), new Vector2(0, 0), PixelsPerUnit);

        return NewSprite;
    }

    /// <summary>
    /// 傳入圖片路經，回傳圖片結果
    /// </summary>
    /// <param name="FilePath"></param>
    /// <returns></returns>
    private static Texture2D LoadTexture(string FilePath) {
        if (System.IO.File.Exists(FilePath)) {
            var FileData = System.IO.File.ReadAllBytes(FilePath);
            var Tex2D = new Texture2D(2, 2);
            if (Tex2D.LoadImage(FileData)){
                return Tex2D;
            }                 
        }
        return null;
    }

    public static Sprite BytesArray_ToSprite(byte[] FileData, float PixelsPerUnit = 100f) {
        Texture2D Tex2D = new Texture2D(2, 2);
        if (Tex2D.LoadImage(FileData)) {

        }
        
        Sprite NewSprite = new Sprite();
        NewSprite = Sprite.Create(Tex2D, new Rect(0, 0, Tex2D.width, Tex2D.height), new Vector2(0, 0), PixelsPerUnit);
        return NewSprite;

    }


	public static class Text {

		public static string EncryptString(string iSource){
			byte[] textBytes = System.Text.Encoding.UTF8.GetBytes (iSource);
			string outputString = Convert.ToBase64String (EncryptByteArray(textBytes));
			return outputString;
		}
		public static string DecryptString(string iSource){
			string outputString = System.Text.Encoding.UTF8.GetString (DecryptByteArray(Convert.FromBase64String (iSource)));
			return outputString;
		}

		//這個Function用來判斷傳入的字串，啥時不是32bit的,[是]0~9，A~Z，a~z，+，/，=這幾個文字[否]若是其餘文字就回傳FALSE
		public static bool IsBase64CryptString(string iSource){
            if (iSource.Length % 4 != 0) {
                return false;//字數不符合4的倍數，直接回傳FALSE
            }
            //判斷有無值內部不正常的文字
            foreach (var item in iSource) {
                int charIntValue = (int)item;
                if ((charIntValue >= 'A' && charIntValue <= 'Z') || (charIntValue >= 'a' && charIntValue <= 'z') || (charIntValue >= '0' && charIntValue <= '9') || charIntValue == '+' || charIntValue == '/' || charIntValue == '=') {
                    //在這個區間則符合base64規定
                    //do noting
                }
                else {
                    //內部包含非法字元，直接回傳FALSE
                    return false;
                }
            }
			//如果都符合直接傳回TRUE
            return true;


		}

		public static byte[] EncryptString_ToByteArray(string iSource){
			byte[] source =  System.Text.Encoding.UTF8.GetBytes (iSource);
			return EncryptByteArray (source);
		}
		public static string DecryptByteArray_ToString(byte[] iSource){
			string outputString = System.Text.Encoding.UTF8.GetString (DecryptByteArray(iSource));
			return outputString;
		}

		#region - Byte加解密 -
		/// <summary>
		/// Encrypts a byte array.
		/// </summary>
		public static byte[] EncryptByteArray(byte[] source)
		{
			DESCryptoServiceProvider tdes = new DESCryptoServiceProvider();

			//-- DES-Algoritmh needs a 64bit-Key
			//-- 重要！ ：因為加解密各原因有，所以下面兩行勿修改成Global變數給其他class取得。
			tdes.Key = System.Text.Encoding.ASCII.GetBytes ("<DESKEY>");
			tdes.IV = System.Text.Encoding.ASCII.GetBytes ("<DES_IV>");

			using (MemoryStream ms = new MemoryStream ()) {
				using (CryptoStream cs = new CryptoStream (ms, tdes.CreateEncryptor (), CryptoStreamMode.Write)) {
					cs.Write (source, 0, source.Length);
					cs.FlushFinalBlock ();

					return ms.ToArray();
				}
			}
		}


		/// <summary>
		/// Decrypts a byte array.
		/// </summary>
		public static byte[] DecryptByteArray(byte[] source)
		{
			DESCryptoServiceProvider tdes = new DESCryptoServiceProvider ();

			//-- DES-Algoritmh needs a 64bit-Key
			//-- 重要！ ：因為加解密各原因有，所以下面兩行勿修改成Global變數給其他class取得。
			tdes.Key = System.Text.Encoding.ASCII.GetBytes ("<DESKEY>");
			tdes.IV = System.Text.Encoding.ASCII.GetBytes ("<DES_IV>");

			using (MemoryStream ms = new MemoryStream())
			{
				using (CryptoStream cs = new CryptoStream(ms, tdes.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(source, 0, source.Length);
					cs.FlushFinalBlock();

					return ms.ToArray();
				}
			}
		}
		#endregion
	}

	public static class PathAndFile {
        /// <summary>
        /// 這個Function會傳回UntiyEditor底下Assets的全路徑(.ex C:/Unity/function/      ; 從Assets的前一層全部字串...Assets/上面的) 路徑分隔符號全轉成"/"這種
        /// </summary>
        public static string UnityEditorRoot_FullPath {
            get {
                return Application.dataPath.Replace("\\", "/");
            }
        }

        /// <summary>
        /// 傳入一個作業系統全路徑，之後都會把他轉成Unity可以吃的AssetPath
        /// </summary>
        /// <param name="iPC_FullPath"></param>
        /// <returns></returns>
        public static string PCFullPath_ToAssetPath(string iPC_FullPath) {
            return iPC_FullPath.Replace("\\", "/").Replace(UnityEditorRoot_FullPath, "Assets");
        }

        /// <summary>
        /// 傳入作業系統版本的，資料夾根目錄全路徑(參數A)，然後會回傳資料夾裡面的檔案全路徑清單(輸出值B)。ex:參數A: C:****\****\Assets    輸出值B:{Assets/Resources/aaa.txt,Assets/Scenes/Main.unity}
        /// </summary>
        /// <param name="iPC_FullPathRoot"></param>
        /// <returns></returns>
        public static string[] GetAllFilesFullPathList_ToAssetPath(string iPC_FullPathRoot) {
            if (!Directory.Exists(iPC_FullPathRoot)) {
                return new string[0];
            }
            string[] tempReferenceFiles = Directory.GetFiles((iPC_FullPathRoot + "/"), "*.*", SearchOption.AllDirectories);
            for (int i = 0; i < tempReferenceFiles.Length; i++) {
                tempReferenceFiles[i] = PCFullPath_ToAssetPath(tempReferenceFiles[i]);
            }
            return tempReferenceFiles;
        }


        //傳回Asset的路徑去掉Resources前面的路徑
        public static string UnityFilesPathToResourcesLoadPath(string iPath) {
            iPath = iPath.Replace("\\", "/");
            string _resourcesText = "Resources/";
            int lastIndex = iPath.LastIndexOf(_resourcesText);
            return iPath.Remove(0, lastIndex + _resourcesText.Length);
        }

        //傳回小寫的Asset路徑去掉zhtw資料夾及其前面的路徑
        public static string UnityFilesPathToZhtwLoadPath(string iPath) {
            iPath = iPath.ToLower();
            iPath = iPath.Replace("\\", "/");
            string _zhtwText = "zhtw".ToLower();
            int lastIndex = iPath.LastIndexOf(_zhtwText);
            return iPath.Remove(0, lastIndex + _zhtwText.Length + 1);
        }

        /// <summary>
        /// 傳回只有副檔名的檔名，英例如下：
        /// 輸入：xxx....xxx.txt
        /// 輸出：xxx....xxx
        /// </summary>
        /// <param name="iPath"></param>
        /// <returns></returns>
        public static string PathRemoveExtension(string iPath) {
            string tempNewString = Path.ChangeExtension(iPath, string.Empty);
            if (tempNewString.Length != iPath.Length) {
                if (tempNewString.Contains(".")) {
                    return tempNewString.Remove(tempNewString.Length - 1, 1);
                }
                else {
                    return tempNewString;
                }

            }
            else {
                return tempNewString;
            }
        }

    }

    public static class TeldatiaBundle {
        /// <summary>
        /// asset bundle最後的檔名都是會在加上 assetBundle_PostFixName
        /// </summary>
        public static readonly string assetBundle_PostFixName = "_auerasset";

        /// <summary>
        /// 存在persistent的根資料夾名稱及其他平台的AssetBundles的資料夾名稱。
        /// </summary>
        public static readonly string assetBundleRootFolderName = "AssetBundles";

        #region AssetBundle 平台資料夾用

        public static string assetBundlePlatFormFolderName() {
            return assetBundlePlatFormFolderName(Application.platform);
        }

        public static string assetBundlePlatFormFolderName(RuntimePlatform iPlatform) {
            switch (iPlatform) {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                    return "WebPlayer";
                case RuntimePlatform.WebGLPlayer:
                    return "WebGLPlayer";
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                    return "OSX";
                default:
                    Debug.LogError("該Asset Bundle的平台資料夾名稱 - 尚未定義：" + iPlatform);
                    return "None";
            }
        }
        #endregion



        /// <summary>
        /// 這個Function 會傳回真實路徑，eX. C:/User/..../AssetBundles      ; 從persistentDataPath 去除掉斜線，然後換成正斜線，然後加上 AssetBundles) 路徑分隔符號全轉成"/"這種
        /// </summary>
        public static string AssetBundleRoot_FullPath {
            get {
                string persistentDataPath = string.Empty;//整理過的路徑
                persistentDataPath = Application.persistentDataPath.Replace("\\", "/");

                string _AssetBundles_Root = assetBundleRootFolderName;

                string fullPath = string.Format("{0}/{1}",persistentDataPath,_AssetBundles_Root);
                return fullPath;
            }
        }

        /// <summary>
        /// (找不到Word檔的方法，集中在這個地方，請不要寫死) SettingsTextFile的完整資料夾路徑
        /// </summary>
        public static string SettingsTextFile_RootFullPath {
            get {
                string persistentDataPath = string.Empty;//整理過的路徑
                persistentDataPath = Application.persistentDataPath.Replace("\\", "/");

                string _AssetBundles_Root = assetBundleRootFolderName;
                string _AssetBundles_PlatRoot = Utility.TeldatiaBundle.assetBundlePlatFormFolderName();
                string _settings_Source = AssetBundle_SettingsSourceRoot_FolderName;

                string fullPath = string.Format("{0}/{1}/{2}/{3}", persistentDataPath, _AssetBundles_Root, _AssetBundles_PlatRoot, _settings_Source);

                return fullPath;
            }
        }

        /// <summary>
        /// 這個Function 會傳回真實路徑，eX. C:/User/..../AssetBundles/Android      ; 從persistentDataPath 去除掉斜線，然後換成正斜線，然後加上 Android，全部字串...Assets/上面的) 路徑分隔符號全轉成"/"這種
        /// </summary>
        public static string AssetBundle_FullPath {
            get {
                string assetBundlePlatFormFolderName = Utility.TeldatiaBundle.assetBundlePlatFormFolderName();
                string fullPath_androind = string.Format("{0}/{1}", AssetBundleRoot_FullPath, assetBundlePlatFormFolderName);
                return fullPath_androind;
            }
        }

        /// <summary>
        /// 每一份asset bundle 經過 Exporter輸出的資料夾名稱
        /// </summary>
        public static readonly string AssetBundleSourceRoot_FolderName = "Res_AssetBundles";

        /// <summary>
        /// 每一份settings asset bundle 經過 Exporter輸出的資料夾名稱
        /// </summary>
        public static readonly string AssetBundle_SettingsSourceRoot_FolderName = "Settings_AssetBundle";

        /// <summary>
        /// 每個需要下載的AssetBundle打包集合，Key是Bundle的CRC，由於代碼生成工具是以Resource以及Language為Folder根來生成CRC的
        /// 所以以下不會有TextFile以及Resource兩個Folder根
        /// </summary>
        public static readonly List<string> AssetBundle_DownloadPacket = new List<string>() {
            "P1_Settings",//設定檔包-(Setting檔包)
			"P2_GameDemos",//遊戲內國際化Demo資料檔包
			"P3_NewPlayer",//無法解壓狀態才要下載的檔包
			"P4_HighLevelSystem",//高階遊戲資料(fun)
        };

    }

}
