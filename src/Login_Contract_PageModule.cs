/*
 * Decides whether the player must be shown the terms agreement. It compares an MD5 hash of the
 * downloaded terms text with the hash stored in PlayerPrefs from an earlier agreement. The check
 * runs as a coroutine and reports through a callback, and any failure reports that agreement is
 * needed. The current hash is kept in the public field currentTermsHashValue.
 */
using System;
using com.teldatia.game.protobuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Login_Contract_PageModule : DataModuleBase
{
    public readonly string lastContarctHash_PlayerPrefsKey = "lastTermsHashKey";
    /// <summary>
    /// 當下的條款 Hash字串
    /// </summary>
    public string currentTermsHashValue = string.Empty;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    public void CheckIsNeedContractAgreement_ByCallBack(Action<bool> iResultCallBack)
    {
        StartCoroutine(isNeed_an_Agreement(iResultCallBack));
    }

    /// <summary>
    /// This variant performs no check and always asks for agreement.
    /// </summary>
    public void CheckIsNeedContractAgreement_ByCallBack_JP(Action<bool> iResultCallBack)
    {
        iResultCallBack(true);
    }

    /// <summary>
    /// 是否需要使用者確認條款與否
    /// </summary>
    /// <returns>The need an agreement.</returns>
    private IEnumerator isNeed_an_Agreement(Action<bool> iResultCallBack)
    {
        string _terms_MD5_Url = RPS_ProjectSettings.Terms_MD5_Url;
        Debug.Log("Terms Node URL = " + _terms_MD5_Url);
        using (WWW _www = new WWW(_terms_MD5_Url))
        {
            yield return _www;

            if (_www.error != null) // 如果有錯誤
            {
                Debug.LogError("使用者條款檔案下載錯誤：" + _www.error);
                Debug.LogError("URL：" + _terms_MD5_Url);
                iResultCallBack(true); // 回傳，需要合約
                yield break; // 中斷
            }

            // Spaces, including full-width ones, are removed before hashing, so whitespace
            // differences do not change the hash.
            string _textAll = _www.text.Replace(" ", string.Empty);
            _textAll = _textAll.Replace("　", string.Empty); // 2016.10.17日文全形下線，空白判斷
            _textAll = _textAll.Replace(" ", string.Empty); // 1601.24三星手機裝置沒辦法判斷全形下線，空白判斷，所以採取兩種判斷方式

            // Text that is not a JSON object is treated like a failed download. The
            // parsed object is not used.
            JObject _nodeContainFileList_JObject;
            try
            {
                _nodeContainFileList_JObject = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(_textAll.Trim());
            }
            catch (Exception e)
            {
                Debug.LogError("使用者條款檔案解析錯誤：" + e.Message);
                iResultCallBack(true); // 回傳，需要合約
                yield break; // 中斷
            }

            // The stored hash is only read here. This method never writes lastTermsHashKey, so the
            // stored value changes only if other code saves currentTermsHashValue.
            Debug.Log(RPS_ProjectSettings.termsFileName);
            //讀取前次使用者的同意條款之Hash
            string _lastAgreeTermsHash = PlayerPrefs.GetString(lastContarctHash_PlayerPrefsKey, string.Empty);

            //使用與server一致的md5計算方法
            currentTermsHashValue = Utility.GetMD5String(_textAll);
            // The hashed text is the space-stripped text without the Trim used for parsing, so
            // leading or trailing newlines still affect the hash.
            if (_lastAgreeTermsHash != currentTermsHashValue) // 如果「前次值」與「目前值」不同，就需要合約，讓他去查看檔案
            {
                iResultCallBack(true); // 回傳，需要合約
            }
            else // 否則不需要
            {
                iResultCallBack(false); // 回傳，不需要合約
            }
        }
    }
}
