/*
 * Queries a membership service over HTTP POST and keeps the returned subscriber number for later
 * periodic resends. SetXmlSubNo builds a form-encoded body from device info and posts it. It
 * parses the XML reply through NextDo and GetXmlInfo, stores any accepted subNo in
 * m_HamiSubNoList, then invokes its callback. SetHamiCycleSend must run after that, because it
 * reuses m_userInfo and needs a stored subNo before it starts an endless repost loop. While the
 * test flag is on, OnGUI draws the collected log lines and the resend count on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;

public class HamiPassModule : DataModuleBase
{
    /// <summary>
    /// Holds at most one subscriber number. SetXmlSubNo clears it and adds a value only when the
    /// reply yields a non-empty subNo, so a failed or empty reply leaves any earlier entry in
    /// place.
    /// </summary>
    public List<string> m_HamiSubNoList = new List<string>();

    private GUIStyle myStyle;
    /// <summary>
    /// Number of resends made by RePostUrl, counted only while the test flag is on, and drawn by
    /// OnGUI.
    /// </summary>
    private int m_count;
    /// <summary>
    /// Post body built by getPostData inside SetXmlSubNo and reused unchanged by every resend.
    /// </summary>
    private string m_userInfo = string.Empty;
    /// <summary>
    /// Debug lines filled only in test mode and drawn in order by OnGUI.
    /// </summary>
    private List<string> m_LogList = new List<string>();

	#region IEnumerator Func
	/// <summary>
	/// POST網址
	/// </summary>
	/// <param name="url">網址</param>
	/// <param name="postData">參數</param>
	/// <param name="getResult">POST結果</param>
	/// <returns></returns>
	private IEnumerator PostUrl(string url, string postData, Action<string> getResult)
    {
        using (UnityWebRequest www = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST))
        {
            byte[] postBytes = Encoding.UTF8.GetBytes(postData);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");

            yield return www.Send();

            // On a transport error the error text goes to getResult, and NextDo then fails to
            // parse it as XML and returns an empty subNo. A response with any status other than
            // 200 does not call getResult at all.
            if (www.isError)
            {
                getResult.Invoke(www.error);
                Debug.LogError(www.error);
            }
            else if (www.responseCode == 200)
            {
                getResult.Invoke(www.downloadHandler.text);
                Debug.Log(www.downloadHandler.text);
            }
        }
    }

    /// <summary>
    /// Loops forever. Each cycle waits _seconds first and then posts the same body, so the first
    /// send happens one interval after start, not at once.
    /// </summary>
    public IEnumerator RePostUrl(string url, string postData, float _seconds)
    {
        while (true)
        {
            yield return new WaitForSeconds(_seconds);
            if (RPS_ProjectSettings.is_HamiTest_enable)
                m_count++;

            using (UnityWebRequest www = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST))
            {
                byte[] postBytes = Encoding.UTF8.GetBytes(postData);
                www.uploadHandler = new UploadHandlerRaw(postBytes);
                www.downloadHandler = new DownloadHandlerBuffer();
                www.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");

                yield return www.Send();

                if (www.isError)
                {
                    Debug.LogError(www.error);
                    // Yielding the result string gives it to Unity's coroutine scheduler, which
                    // treats it as a one-frame wait before the next cycle starts.
                    yield return www.error;
                }
                else if (www.responseCode == 200)
                {
                    Debug.Log(www.downloadHandler.text);
                    yield return www.downloadHandler.text;
                }
            }
        }
    }
    #endregion

    #region Func
    /// <summary>
    /// 抓Hami post的資訊
    /// </summary>
    /// <returns></returns>
    private string getPostData()
    {
        string mAppId = string.Empty;
        string mRomType = string.Empty;

        string mOSver = SystemInfo.operatingSystem;
        // A missing OS string becomes "OS_Lost", so the split below still has an element at index
        // 0.
        mOSver = !string.IsNullOrEmpty(mOSver) ? mOSver : "OS_Lost";
        string[] mAry = System.Text.RegularExpressions.Regex.Split(mOSver, "/");
        // Keeps only the text before the first slash and removes every space, e.g. "Android OS 10
        // / API-29" becomes "AndroidOS10".
        mRomType = mAry[0].Replace(" ", "");
        mAppId = RPS_ProjectSettings.Get_HamiAppID + "A";

        // Spaces in the device model become underscores, e.g. "Pixel 7" becomes "Pixel_7".
        string mDeviceModel = SystemInfo.deviceModel.Replace(" ", "_");
        // The settings format string receives app ID, ROM type and device model as arguments 0, 1
        // and 2.
        string _userInfo = string.Format(RPS_ProjectSettings.Get_Hami_Post, mAppId, mRomType, mDeviceModel);

        return _userInfo;
    }

    private string GetXmlInfo(XmlDocument xmlDoc, string iRootNode, string iXmlNode)
    {
        string mValue = string.Empty;

        // SelectSingleNode returns null when the path is absent, so the ChildNodes access then
        // throws; NextDo catches that and returns an empty subNo.
        XmlNode temp = xmlDoc.SelectSingleNode(iRootNode);
        XmlNodeList mNodeList = temp.ChildNodes;

        // Only direct children are compared, by exact name. If several match, the last one's text
        // wins, and no match returns an empty string.
        foreach (XmlNode Hami_xmlNode in mNodeList)
        {
            Debug.Log("======Hami_xmlNode.Name: " + Hami_xmlNode.Name);
            if (iXmlNode.Equals(Hami_xmlNode.Name))
            {
                mValue = Hami_xmlNode.InnerText;
                Debug.Log("======Hami " + iXmlNode + ": " + mValue);
            }
        }

        return mValue;
    }
    #endregion

    #region Method
    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    #region Interface Func
    //Start is called before the first frame update
    private void Start()
    {
        myStyle = new GUIStyle();
        myStyle.fontSize = 30; //文字大小
        myStyle.normal.textColor = Color.red; //文字顏色
    }

    private void OnGUI()
    {
        if (RPS_ProjectSettings.is_HamiTest_enable)
        {
            // Each log line sits 100 pixels below the previous one, and the resend count takes the
            // next slot after the last line.
            for (int i = 0; i < m_LogList.Count; i++)
            {
                GUI.Label(new Rect(0, i * 100, 500, 20), m_LogList[i], myStyle);
            }
            if (m_count > 0)
                GUI.Label(new Rect(0, m_LogList.Count * 100, 500, 20), "重送: " + m_count, myStyle);
        }
    }
    #endregion

    public void SetHamiCycleSend()
    {
        if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            if (!RPS_ProjectSettings.is_AndroidHami_enable)
            {
                Debug.Log("==========SetHamiCycleSendAndroid關閉==========");
                return;
            }

            // Needs a stored subNo, so it does nothing unless SetXmlSubNo has already finished
            // with an accepted reply. Each qualifying call starts a separate loop.
            if (RPS_ProjectSettings.GetHami_SendTime > 0 && m_HamiSubNoList.Count > 0)
            {
                //1分鐘=60秒
                float mSendTime = RPS_ProjectSettings.GetHami_SendTime * 60 * 1;
                StartCoroutine(RePostUrl(RPS_ProjectSettings.Get_HamiUrl, m_userInfo, mSendTime));
            }
        }
    }

    /// <summary>
    /// When isVersion_TwOnlyR is false or the Android flag is off, CallBack runs at once and no
    /// request is made. Otherwise it runs only after the post returns a result.
    /// </summary>
    public void SetXmlSubNo(Action CallBack)
    {
        string _subno = string.Empty;
        if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            if (!RPS_ProjectSettings.is_AndroidHami_enable)
            {
                Debug.Log("==========HamiAndroid關閉==========");
                CallBack.Invoke();
                return;
            }

            m_userInfo = getPostData();
            Debug.Log("==========Hami Url==========" + RPS_ProjectSettings.Get_HamiUrl);
            Debug.Log("==========Hami POST==========" + m_userInfo);
            StartCoroutine(PostUrl(
                RPS_ProjectSettings.Get_HamiUrl, m_userInfo, (_xml) =>
                {
                    // An empty result leaves m_HamiSubNoList unchanged.
                    _subno = NextDo(_xml);
                    if (!string.IsNullOrEmpty(_subno))
                    {
                        m_HamiSubNoList.Clear();
                        m_HamiSubNoList.Add(_subno);
                    }

                    if (RPS_ProjectSettings.is_HamiTest_enable)
                    {
                        m_LogList.Add("XML: " + _xml);
                        m_LogList.Add("Hami Url: " + RPS_ProjectSettings.Get_HamiUrl);
                        m_LogList.Add("Hami POST: " + m_userInfo);
                        m_LogList.Add("subno(有數字才是會員): " + _subno);
                    }
                    CallBack.Invoke();
                }));
        }
        else
        {
            CallBack.Invoke();
        }
    }

    private string NextDo(string _xml)
    {
        string mSubNo = string.Empty;
        if (!string.IsNullOrEmpty(_xml))
        {
            try
            {
                System.IO.TextReader reader = new System.IO.StringReader(_xml);
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops the parser from fetching external resources that the
                // reply refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(reader);
                // A subNo is accepted only when result is exactly "success" and the number has no
                // asterisk; anything else leaves mSubNo empty.
                if (GetXmlInfo(xmlDoc, "AuthResult", "result").Equals("success") && !GetXmlInfo(xmlDoc, "AuthResult/userData", "subNo").Contains("*"))
                {
                    mSubNo = GetXmlInfo(xmlDoc, "AuthResult/userData", "subNo");
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        return mSubNo;
    }
    #endregion
}
