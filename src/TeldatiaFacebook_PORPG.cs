/*
 * Wraps the Prime31 Facebook plugin in one lazily created component that logs in, reads the user's
 * id and friends, opens share and app-request dialogs, posts screenshots, logs analytics events
 * and loads profile pictures. Each asynchronous flow stores its caller's callback in a field and
 * subscribes handlers to FacebookManager events. Each handler removes the whole set it belongs to
 * before reporting, so a flow answers once. Friend and screenshot flows confirm a session, then
 * check server permissions through ReAuthorizeWithReadPermissions before the real request. Profile
 * pictures for materials go through a queue that Update drains one download at a time, after
 * SetFbDefaultPic_Shader_And_PicSizeFromNetWork has been called once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Prime31;
using System.Linq;
using System.IO;
using UnityEngine.UI;

public class TeldatiaFacebook_PORPG : MonoBehaviour
{
  const string FaceBookURL = "https://graph.facebook.com/{0}/picture?height={1}&width={2}";
  /// <summary>
  /// Cursor pair of a Graph paging block; the field names match the JSON keys that
  /// Prime31.Json.decode fills.
  /// </summary>
  public class TeldatiaCursors
  {
    public string before;
    public string after;
  }
  public class TeldatiaFacebookResultsPaging
  {
    public TeldatiaCursors cursors;
    public string next;
    public string previous;
  }
  public class TeldatiaFacebookFriendSummary
  {
    public int total_count;
  }
  /// <summary>
  /// Target type for decoding a next-page response in GetNextFriends; its data list holds the
  /// plugin's FacebookFriend items so they can be merged into the first page's list.
  /// </summary>
  public class TeldatiaFacebookFriendsResult
  {
    public List<FacebookFriend> data;
    public TeldatiaFacebookResultsPaging paging;
    public TeldatiaFacebookFriendSummary summary;
  }

  /// <summary>
  /// Id and name pair handed to friend-list callbacks and kept in the static friend cache.
  /// </summary>
  public class FBFrindeInfo
  {
    public string name = string.Empty;
    public string id = string.Empty;
  }

  /// <summary>
  /// Each flow keeps exactly one callback field, so starting the same flow again before the first
  /// finishes replaces the earlier caller's callback.
  /// </summary>
  Action<bool, string, string> m_FB_Id_Callback;
  Action<bool> mFeed_CallBack;        
  Action<bool, string> mRequestTo_CallBack;       
  Action<bool ,FBFrindeInfo[]> mFriendList_CallBack;       
  Action<bool> m_ReAuthorizeWithReadPermissions_CallBack;
  Action<bool> mTakeScreenshot_CallBack;
  Action m_CallBackAfterScreenShot;
  /// <summary>
  /// PNG bytes of the last screenshot, written by TakePictureCoroutine and read by the
  /// parameterless TakeScreenShotAndPost.
  /// </summary>
  byte[] m_TextureToBytes;


  /// <summary>
  /// Static friend cache shared by GetFriendList and GetIsYourFBFriend; null means no list has been
  /// fetched yet, while an empty array means a fetch returned no friends.
  /// </summary>
  static FBFrindeInfo[] m_FriendArr = null;
  static string m_AppRequestTo_FriendList;
  static string m_AppRequestTo_iMessage;

  #region Init_FBPIC // Customable Members
  /// <summary>
  /// 設定 外觀效果
  /// </summary>
  /// <param name="iFbPicDefault">預設顯示圖片</param>
  /// <param name="iShader">Shader 陰影效果</param>
  /// <param name="iFBPicSizeFromNetWork_Height">從網路下載，臉書照片大小</param>
  /// <param name="iFBPicSizeFromNetWork_Width">從網路下載，臉書照片大小</param>
  /// <param name="iMostPicNumber_InMemory">最大存在記憶體照片數量</param>
  public void SetFbDefaultPic_Shader_And_PicSizeFromNetWork(Texture2D iFbPicDefault, Shader iShader, int iFBPicSizeFromNetWork_Height,
                                                                          int iFBPicSizeFromNetWork_Width, Color iShaderColor, int iMostPicNumber_InMemory = 400)
  {
    // Only the first call takes effect; later calls log an error and keep the first settings.
    // GetFbPicMaterialDic refuses to work until this flag is set.
    if (m_Init_be_Called == true)
    {
      Debug.LogError("TeldatiaFacebook_PORPG Can't be Called twice more , SetFbDefaultPic_Shader_And_PicSizeFromNetWork 不能被呼叫兩次以上");
      return;
    }
    m_Init_be_Called = true;

    m_FBPicSizeFromNetWork_Height = iFBPicSizeFromNetWork_Height;
    m_FBPicSizeFromNetWork_Width = iFBPicSizeFromNetWork_Width;
    m_FbPicDefault = iFbPicDefault;
    m_MaterialShader = iShader;
    m_ShaderColor = iShaderColor;
    m_MostPicNumber_InMemory = iMostPicNumber_InMemory;
  }
  #endregion ----------



  /// <summary>
  /// Logs in asking for email and user_friends, then requests the profile; the callback receives
  /// (true, id, name), or (false, error message, empty) when login fails.
  /// </summary>
  public void LoginThenGetFB_ID(Action<bool, string, string> iFBIdCallback)
  {
    m_FB_Id_Callback = iFBIdCallback;

    // Both handlers are added here and each one removes both, so whichever fires first cleans up
    // and the other cannot fire for this attempt.
    FacebookManager.sessionOpenedEvent += Teldatia_loginsucceedEvent;
    FacebookManager.loginFailedEvent += Teldatia_loginFailedEvent;
    string[] PermissionsString = new string[] { "email", "user_friends" };
    FacebookCombo.loginWithReadPermissions(PermissionsString);
  }

  private void Teldatia_loginsucceedEvent()
  {
    FacebookManager.sessionOpenedEvent -= Teldatia_loginsucceedEvent;
    FacebookManager.loginFailedEvent -= Teldatia_loginFailedEvent;
    Prime31.Facebook.instance.getMe((string error, FacebookMeResult result) =>
    {
      // A getMe error or null result reports false with two empty strings and then logs out.
      if (error != null || result == null)
      {
        m_FB_Id_Callback(false, string.Empty, string.Empty);
        Logout();
        return;
      }
      Debug.Log("me Graph Request finished: ");
      Debug.Log(result);
      m_FB_Id_Callback(true, result.id, result.name);
    }
    );
  }

  private void Teldatia_loginFailedEvent(P31Error iP31Error)
  {
    Debug.Log("iP31Error.code:" + iP31Error.code + ", domain:" + iP31Error.domain +
              ", message:" + iP31Error.message);
    FacebookManager.sessionOpenedEvent -= Teldatia_loginsucceedEvent;
    FacebookManager.loginFailedEvent -= Teldatia_loginFailedEvent;
    m_FB_Id_Callback(false, iP31Error.message, string.Empty);
  }


  #region createFBpic
  /// <summary>
  /// Builds a GameObject named after the id with an Image component; the sprite comes from
  /// m_FBTextureList when cached, otherwise from a download that is then cached. On a download
  /// error the Image gets no sprite, yet the callback is still called.
  /// </summary>
  IEnumerator CreateFBPictureToGobj(string iFBID, string iHeight, string iWidth, Action<GameObject> iNewGOCallback)
  {
    Sprite m_FBSprite = null;

    if (m_FBTextureList.ContainsKey(iFBID))
    {
      m_FBSprite =
      Sprite.Create(
        m_FBTextureList[iFBID],
        new Rect(0, 0, m_FBTextureList[iFBID].width, m_FBTextureList[iFBID].height),
        Vector2.zero);
    }
    else
    {
      string aUrl = string.Format(FaceBookURL, iFBID, iHeight, iWidth);
      WWW aWWW = new WWW(aUrl);
      yield return aWWW;

      if (aWWW.error == null)
      {

        // Checked again because another coroutine for the same id may have added the texture while
        // this one waited; Dictionary.Add throws on a duplicate key.
        if (!m_FBTextureList.ContainsKey(iFBID))
          m_FBTextureList.Add(iFBID, aWWW.texture);

        m_FBSprite =
        Sprite.Create(
          aWWW.texture,
          new Rect(0, 0, aWWW.texture.width, aWWW.texture.height),
          Vector2.zero);
      }
    }

    GameObject m_NewGO = new GameObject(iFBID);

    if (m_FBSprite != null)
    {
      m_NewGO.AddComponent<Image>();
      m_NewGO.GetComponent<Image>().sprite = m_FBSprite;
      iNewGOCallback(m_NewGO);
    }
    else
    {
      m_NewGO.AddComponent<Image>();
      iNewGOCallback(m_NewGO);
    }
  }

  /// <summary>
  /// Downloads at m_FBPicSize_Height and m_FBPicSize_Width (50 by default), not at the network size
  /// used by the material queue, and textures cached on this path are not removed by the
  /// m_MostPicNumber_InMemory limit.
  /// </summary>
  public void CreateFBPictureToGobj(string iFBID, Action<GameObject> iCompleteCallback)
  {
    CreateFBPictureToGobj(iFBID, iCompleteCallback, null, null);
  }

  void CreateFBPictureToGobj(string iFBID, Action<GameObject> iCompleteCallback, GameObject iOrgGameObject, GameObject iParentOfNewGameObject)
  {
    StartCoroutine(CreateFBPictureToGobj(
            iFBID,
            m_FBPicSize_Height.ToString(),
            m_FBPicSize_Width.ToString(),
            (GameObject iNewGO) =>
            {
              iCompleteCallback(iNewGO);
            }));
  }

  /// <summary>
  /// Passes iCustomObj back with the new GameObject through a captured lambda, so the caller can
  /// pair each result with its own data when several requests finish in any order.
  /// </summary>
  public void CreateFBPictureToGobj_withCustomObj<T>(string iFBID, T iCustomObj, Action<GameObject, T> iCompleteCallback)
  {
    CreateFBPictureToGobj_withCustomObj(iFBID, iCustomObj, iCompleteCallback, null, null);
  }

  void CreateFBPictureToGobj_withCustomObj<T>(string iFBID, T iCustomObj, Action<GameObject, T> iCompleteCallback, GameObject iOrgGameObject, GameObject iParentObject)
  {
    CreateFBPictureToGobj(
      iFBID,
        (GameObject iNewGO) =>
        {
          iCompleteCallback(iNewGO, iCustomObj);
        }
        );
  }


  #endregion ---------

  /// <summary>
  /// Checks login first, then the user's own id, then scans the cached friend list; returns false
  /// when not logged in or when no friend list has been fetched yet.
  /// </summary>
  public bool GetIsYourFBFriend(string iFBID)
  {
    bool mIsMyFriend = false;
    if (Singleton<UIPreferecneModule>.Ins.FB_IsLogin == false)
      return mIsMyFriend;

    if (iFBID.Equals(Singleton<UIPreferecneModule>.Ins.FB_ID))
    {
      mIsMyFriend = true;
      return mIsMyFriend;
    }

    if (m_FriendArr == null) return mIsMyFriend;

    if (m_FriendArr.Length != 0)
      for (int i = 0; i < m_FriendArr.Length; i++)
      {
        if (m_FriendArr[i].id == iFBID)
        {
          mIsMyFriend = true;
          break;
        }
      }
    return mIsMyFriend;
  }


  #region TrackEvent 

  /// <summary>
  /// Calls FacebookAndroid directly, unlike the other tracking methods that use FacebookCombo; note
  /// the plugin takes price before currency.
  /// </summary>
  public void TrackPurchaseEvent(string currency, double price)
  {
    FacebookAndroid.logPurchaseEvent(price, currency);
  }

  public void TrackEvent(string eventName)
  {
    FacebookCombo.logEvent(eventName);
  }

  public void TrackEventWithParameters(string eventName, Dictionary<string, object> parameters)
  {
    FacebookCombo.logEvent(eventName, parameters);
  }

  #endregion


  /// <summary>
  /// Follows paging.next one page at a time, appends friends whose id is not yet in
  /// p31Results.data, and recurses through a nested coroutine until a page has no next link. For
  /// example a first page with ids 1,2 and a next page with 2,3 ends as 1,2,3.
  /// </summary>
  IEnumerator GetNextFriends(FacebookFriendsResult p31Results)
  {
    var friendNext = new WWW(p31Results.paging.next);
    // Polls every frame until the request is done before reading its error and text.
    while (!friendNext.isDone)
    {
      yield return null;
    }
    if (string.IsNullOrEmpty(friendNext.error))
    {
      var results = Prime31.Json.decode<TeldatiaFacebookFriendsResult>(friendNext.text);
      if (results != null)
      {
        foreach (FacebookFriend friend in results.data)
        {
          // FirstOrDefault scans the whole merged list for each incoming friend, which is how
          // duplicates across pages are dropped.
          var existing = p31Results.data.FirstOrDefault(x => x.id == friend.id);
          if (existing == null)
            p31Results.data.Add(new FacebookFriend()
            {
              id = friend.id,
              name = friend.name
            });
        }
        if ((results.paging.next != null) && (results.paging.next != string.Empty))
        {
          // Overwrites the first page's next link so the recursive call fetches the following page
          // with the same accumulating result.
          p31Results.paging.next = results.paging.next;
          yield return StartCoroutine(GetNextFriends(p31Results));
        }
        else
        {
          GetFriendListFinished(string.Empty, p31Results);
        }
      }
      else
      {
        GetFriendListFinished(friendNext.error, p31Results);
      }
    }
    else
    {
      GetFriendListFinished(friendNext.error, p31Results);
    }
  }

  /// <summary>
  /// Copies the merged friends into a new FBFrindeInfo array, replaces the static cache and invokes
  /// the stored friend-list callback with true.
  /// </summary>
  void GetFriendListFinished(string error, FacebookFriendsResult p31Results)
  {
    FBFrindeInfo[] parFriendArr = new FBFrindeInfo[p31Results.data.Count];
    for (int i = 0; i < parFriendArr.Length; i++)
    {
      parFriendArr[i] = new FBFrindeInfo();
      parFriendArr[i].name = p31Results.data[i].name;
      parFriendArr[i].id = p31Results.data[i].id;
    }
    m_FriendArr = parFriendArr;
    Debug.Log("TeldatiaFacebook_PORPG success = " + p31Results);

    mFriendList_CallBack(true, m_FriendArr);
  }
  ////////////////////////----------------------

  static TeldatiaFacebook_PORPG m_inst = null;
  /// <summary>
  /// Creates a new GameObject named after the type on first access and adds this component to it;
  /// m_inst is assigned only here.
  /// </summary>
  public static TeldatiaFacebook_PORPG instance
  {
    get
    {
      if (m_inst == null)
      {
        m_inst = new GameObject(typeof(TeldatiaFacebook_PORPG).ToString()).AddComponent<TeldatiaFacebook_PORPG>();
      }
      return m_inst;
    }
  }

  /// <summary>
  /// When RPS_ProjectSettings.isVersion_JpOnlyJ is set, the plugin is not initialised and the
  /// object is not kept across scene loads; is_Login then always returns false, so Feed,
  /// AppRequestTo and GetFriendList report failure at once.
  /// </summary>
  void Awake()
  {
    if (RPS_ProjectSettings.isVersion_JpOnlyJ == true)
      return;

    FacebookCombo.init();
    Debug.Log("FacebookCombo.init");
    DontDestroyOnLoad(this);
  }
  public bool is_Login
  {
    get
    {
      if (RPS_ProjectSettings.isVersion_JpOnlyJ == true)
        return false;

      // Any non-empty access token from FacebookCombo counts as logged in.
      bool aIslogin = !string.IsNullOrEmpty(FacebookCombo.getAccessToken());
      return aIslogin;
    }
  }

  public void Logout()
  {
    if (is_Login == true)
      FacebookCombo.logout();
  }

  #region Feed
  /// <summary>
  /// Opens the share dialog with link, caption, picture and description; without a session it
  /// reports false immediately and subscribes nothing.
  /// </summary>
  public void Feed(string iFeedLink, string iFeedLinkCaption,
      string iFeedLinkDescription, string iFeedPicture,
      Action<bool> iCallBack)
  {
    if (is_Login == false)
    {
      iCallBack(false);
      return;
    }

    // A 150-character description is cut to its first 100 characters; shorter text is sent
    // unchanged.
    if (iFeedLinkDescription.Length > 100)
      iFeedLinkDescription = iFeedLinkDescription.Substring(0, 100);

    mFeed_CallBack = iCallBack;
    FacebookManager.loginFailedEvent += loginFailedEvent_Feed;
    FacebookManager.shareDialogSucceededEvent += dialogCompletedWithUrlEvent_Feed;
    FacebookManager.shareDialogFailedEvent += dialogFailedEvent_Feed;

    var args = new Dictionary<string, object>
            {
                { "contentURL", iFeedLink },
                { "title", iFeedLinkCaption },
                { "imageURL", iFeedPicture },
                { "description", iFeedLinkDescription }
            };

    FacebookCombo.showFacebookShareDialog(args);
  }

  void loginFailedEvent_Feed(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_Feed;
    FacebookManager.shareDialogSucceededEvent -= dialogCompletedWithUrlEvent_Feed;
    FacebookManager.shareDialogFailedEvent -= dialogFailedEvent_Feed;

    Debug.Log("TeldatiaFacebook_PORPG Facebook login failed: " + error.message);
    Logout();
    mFeed_CallBack(false);

  }

  /// <summary>
  /// Success is judged from the returned string alone: it must contain an underscore and be at
  /// least six characters long, so "123_456" reports true while an empty string reports false.
  /// </summary>
  void dialogCompletedWithUrlEvent_Feed(string url)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_Feed;
    FacebookManager.shareDialogSucceededEvent -= dialogCompletedWithUrlEvent_Feed;
    FacebookManager.shareDialogFailedEvent -= dialogFailedEvent_Feed;

    if (url.Contains("_") && url.Length >= 6)
    {
      Debug.Log("TeldatiaFacebook_PORPG dialogCompletedWithUrlEvent: " + url);
      mFeed_CallBack(true);
    }
    else
    {
      Debug.Log("TeldatiaFacebook_PORPG dialog Fail: " + url);
      mFeed_CallBack(false);
    }
  }

  void dialogFailedEvent_Feed(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_Feed;
    FacebookManager.shareDialogSucceededEvent -= dialogCompletedWithUrlEvent_Feed;
    FacebookManager.shareDialogFailedEvent -= dialogFailedEvent_Feed;
    Debug.Log("TeldatiaFacebook_PORPG dialogFailedEvent: " + error.message);
    mFeed_CallBack(false);
  }
  #endregion




  #region AppRequestTo
  /// <summary>
  /// Sends an app request through the share dialog with the message cut to 100 characters and at
  /// most 30 recipient ids; the callback receives (false, reason) or (true, comma-joined ids parsed
  /// from the result url).
  /// </summary>
  public void AppRequestTo(
      string iMessage, string iFriendList,
      Action<bool, string> iCallBack)
  {
    if (is_Login == false)
    {
      iCallBack(false, "without login");
      return;
    }

    if (iMessage.Length > 100)
      iMessage = iMessage.Substring(0, 100);

    //最大指定可能数の30.
    string bFriendList = iFriendList;
    // With 35 comma-separated ids only the first 30 are rejoined with commas; 30 or fewer leave
    // iFriendList exactly as passed.
    string[] bArray = bFriendList.Split(',');
    if (bArray.Length > 30)
    {
      string bResult = string.Empty;
      for (int i = 0; i < 30; i++)
      {
        if (i == 0)
          bResult += bArray[i];
        else
          bResult += "," + bArray[i];
      }
      iFriendList = bResult;
    }

    mRequestTo_CallBack = iCallBack;
    FacebookManager.loginFailedEvent += loginFailedEvent_RequestTo;
    FacebookManager.shareDialogSucceededEvent += dialogCompletedWithUrlEvent_RequestTo;
    FacebookManager.shareDialogFailedEvent += dialogFailedEvent_RequestTo;

    var args = new Dictionary<string, object>
            {
                { "message", iMessage},
                { "to", iFriendList }
            };

    FacebookCombo.showFacebookShareDialog(args);
  }

  void loginFailedEvent_RequestTo(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_RequestTo;
    FacebookManager.shareDialogSucceededEvent -= dialogCompletedWithUrlEvent_RequestTo;
    FacebookManager.shareDialogFailedEvent -= dialogFailedEvent_RequestTo;
    Debug.Log("TeldatiaFacebook_PORPG Facebook login failed: " + error.message);
    mRequestTo_CallBack(false, error.message);
  }

  private void dialogCompletedWithUrlEvent_RequestTo(string url)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_RequestTo;
    FacebookManager.shareDialogSucceededEvent -= dialogCompletedWithUrlEvent_RequestTo;
    FacebookManager.shareDialogFailedEvent -= dialogFailedEvent_RequestTo;
    Debug.Log("TeldatiaFacebook_PORPG dialogCompletedWithUrlEvent: " + url);

    // A result containing "error" in any letter case, or an empty string, reports false with an
    // empty id list before any parsing.
    if (url.ToLower().Contains("error") || (url == string.Empty))
    {
      mRequestTo_CallBack(false, string.Empty);
      return;
    }

    string m_FriendIds = string.Empty;
    try
    {
      int firstIndex_id = -1;
      string bCurrentString = url;
      // "%5D=" is the percent-encoded "]=" ending each recipient key; adding 3 puts the index on
      // the "=", and the Substring below starts one character past it.
      firstIndex_id = (bCurrentString.IndexOf("%5D=")) == -1 ? -1 : bCurrentString.IndexOf("%5D=") + 3; //為了避免跟 30,31 有衝突 ,30=1E,31=1F,2F=[,3D==
      while (firstIndex_id >= 0)
      {
        // Trace: for "...to%5B0%5D=111&to%5B1%5D=222" the first pass yields "111", the remainder
        // "&to%5B1%5D=222" then yields "222", giving "111,222".
        bCurrentString = bCurrentString.Substring(firstIndex_id + 1, bCurrentString.Length - firstIndex_id - 1);
        string bIdString = string.Empty;
        // An id ends at the next "&", or at the end of the string for the last recipient.
        if (bCurrentString.Contains("&"))
        {
          bIdString = bCurrentString.Substring(0, bCurrentString.IndexOf("&"));
        }
        else
        {
          bIdString = bCurrentString;
        }
        m_FriendIds += m_FriendIds == string.Empty ? bIdString : "," + bIdString;
        firstIndex_id = (bCurrentString.IndexOf("%5D=")) == -1 ? -1 : bCurrentString.IndexOf("%5D=") + 3; //為了避免跟 30,31 有衝突 ,30=1E,31=1F,2F=[,3D==
      }
    }
    catch (System.InvalidCastException iError)
    {
      Debug.Log("TeldatiaFacebook_PORPG Str Error: " + iError.Message);
    }
    finally
    {
      // Runs on every exit from the try, so the caller always hears back: no parsed ids gives
      // (false, empty) and any parsed ids give (true, ids).
      if (m_FriendIds == string.Empty)
      {
        mRequestTo_CallBack(false, string.Empty);
      }
      else
      {
        mRequestTo_CallBack(true, m_FriendIds);
      }
    }
  }

  private void dialogFailedEvent_RequestTo(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_RequestTo;
    FacebookManager.shareDialogSucceededEvent -= dialogCompletedWithUrlEvent_RequestTo;
    FacebookManager.shareDialogFailedEvent -= dialogFailedEvent_RequestTo;
    Debug.Log("TeldatiaFacebook_PORPG dialogFailedEvent: " + error.message);
    mRequestTo_CallBack(false, error.message);
  }
  #endregion

  #region GetFriendList
  /// <summary>
  /// Without a session reports false with an empty array; with a cached list returns it at once
  /// without a network request; otherwise checks the permission and fetches.
  /// </summary>
  public void GetFriendList(Action<bool, FBFrindeInfo[]> iCallBack)
  {
    if (is_Login == false)
    {
      iCallBack(false, new FBFrindeInfo[0]);
      return;
    }

    // Stored before the cache check because every later path, including the paging coroutine,
    // reports through this field rather than through iCallBack.
    mFriendList_CallBack = iCallBack;

    // 有快取
    if (m_FriendArr != null)
    {
      Debug.Log("TeldatiaFacebook_PORPG success return cache ");
      mFriendList_CallBack(true, m_FriendArr);
      return;
    }

    if (is_Login == false)
    {
      LoginThenGetFB_ID((bool iResultLogin, string iFbid, string iName) =>
      {
        if (iResultLogin == true)
          GetFriendList_AlreadyLogin(iCallBack);
        else
          mFriendList_CallBack(false, m_FriendArr);
      }
      );
    }
    else
    {
      GetFriendList_AlreadyLogin(iCallBack);
    }
  }


  /// <summary>
  /// Makes sure user_friends is granted on the server, asking for it if missing, before the friends
  /// call; on failure reports false with the current cache, which may still be null.
  /// </summary>
  void GetFriendList_AlreadyLogin(Action<bool, FBFrindeInfo[]> iCallBack)
  {
    mFriendList_CallBack = iCallBack;

    ReAuthorizeWithReadPermissions(new string[] { "user_friends" }, (bool iReult) =>
    {
      if (iReult == true)
      {
        GetFriendList_FinallyDoReallyAsk(iCallBack);
      }
      else
      {
        mFriendList_CallBack(false, m_FriendArr);
      }
    }
    );
  }

  /// <summary>
  /// Handles four outcomes of getFriends: an error reports false with the current cache, a null
  /// result reports true with the current cache, a single page replaces the cache and reports it,
  /// and a paged result is finished by GetNextFriends.
  /// </summary>
  void GetFriendList_FinallyDoReallyAsk(Action<bool, FBFrindeInfo[]> iCallBack)
  {
    FacebookManager.loginFailedEvent += loginFailedEvent_GetFriendList;
    Prime31.Facebook.instance.getFriends((string error, FacebookFriendsResult friends) =>
    {
      // The loginFailed handler is removed as soon as any response arrives, so only a login
      // failure before the response reaches loginFailedEvent_GetFriendList.
      FacebookManager.loginFailedEvent -= loginFailedEvent_GetFriendList;
      if (!string.IsNullOrEmpty(error))
      {
        Debug.LogError("TeldatiaFacebook_PORPG   error fetching friends: " + error);
        mFriendList_CallBack(false, m_FriendArr);
      }
      else if (friends == null)
      {
        mFriendList_CallBack(true, m_FriendArr);
      }
      else if (friends.paging == null || string.IsNullOrEmpty(friends.paging.next))
      {
        FBFrindeInfo[] parFriendArr = new FBFrindeInfo[friends.data.Count];
        for (int i = 0; i < parFriendArr.Length; i++)
        {
          parFriendArr[i] = new FBFrindeInfo();
          parFriendArr[i].name = friends.data[i].name;
          parFriendArr[i].id = friends.data[i].id;
        }
        m_FriendArr = parFriendArr;
        Debug.Log("TeldatiaFacebook_PORPG success = " + friends);
        mFriendList_CallBack(true, m_FriendArr);
      }
      else
      {
        //Load all friends if data is paged
        StartCoroutine(GetNextFriends(friends));
      }
    }
      );
  }

  void loginFailedEvent_GetFriendList(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_GetFriendList;
    Debug.Log("TeldatiaFacebook_PORPG Facebook login failed: " + error.message);
    mFriendList_CallBack(false, m_FriendArr);
  }

  /// <summary>
  /// Reads the permissions granted on the server and reports true at once when every requested one
  /// is present; otherwise starts a new login for them and waits for preLoginSucceededEvent or
  /// loginFailedEvent. The friend and screenshot flows share the single reauthorization callback
  /// field.
  /// </summary>
  void ReAuthorizeWithReadPermissions(string[] PermissionsString, Action<bool> iCallBack)
  {
    m_ReAuthorizeWithReadPermissions_CallBack = iCallBack;

    if (is_Login == false)
    {
      m_ReAuthorizeWithReadPermissions_CallBack(false);
      return;
    }

    Prime31.Facebook.instance.getSessionPermissionsOnServer((string iError, List<string> iServerPremessionList) =>
    {
      if (iError != null)
      {
        m_ReAuthorizeWithReadPermissions_CallBack(false);
        return;
      }

      bool mNeedToReauthorize = false;
      // Requesting {"user_friends"} against a server list of {"email","public_profile"} sets the
      // flag and triggers the login; a list that contains "user_friends" reports true immediately.
      for (int i = 0; i < PermissionsString.Length; i++)
      {
        if (!iServerPremessionList.Contains(PermissionsString[i]))
        {
          mNeedToReauthorize = true;
          break;
        }
      }
      if (mNeedToReauthorize == true)
      {
        // The login goes through FacebookAndroid with the friends default audience and the
        // publish-permission login call.
        FacebookAndroid.setDefaultAudience(FacebookSessionDefaultAudience.Friends);
        FacebookAndroid.loginWithPublishPermissions(PermissionsString);
        FacebookManager.preLoginSucceededEvent += reauthorizationSucceededEvent;
        FacebookManager.loginFailedEvent += reauthorizationFailedEvent;
      }
      else
      {
        m_ReAuthorizeWithReadPermissions_CallBack(true);
      }
    });
  }

  /// <summary>
  /// Removes both reauthorization handlers before reporting, so a later reauthorization starts with
  /// no leftover subscriptions.
  /// </summary>
  void reauthorizationSucceededEvent()
  {
    FacebookManager.preLoginSucceededEvent -= reauthorizationSucceededEvent;
    FacebookManager.loginFailedEvent -= reauthorizationFailedEvent;
    m_ReAuthorizeWithReadPermissions_CallBack(true);
  }

  void reauthorizationFailedEvent(P31Error error)
  {
    FacebookManager.preLoginSucceededEvent -= reauthorizationSucceededEvent;
    FacebookManager.loginFailedEvent -= reauthorizationFailedEvent;
    m_ReAuthorizeWithReadPermissions_CallBack(false);
  }
  #endregion

  #region TakeScreenShot



  /// <summary>
  /// When not logged in, logs in first and continues only on success; an exception thrown while
  /// starting the login reports false.
  /// </summary>
  public void TakeScreenShotAndPost(string iPhotoMessage, Action iCallBackAfterScreenShot, Action<bool> iCallBack)
  {
    mTakeScreenshot_CallBack = iCallBack;

    if (is_Login == false)
    {
      try
      {
        LoginThenGetFB_ID((bool iResultLogin, string iFbid, string iName) =>
        {
          if (iResultLogin == true)
            TakeScreenShotAndPost_AlreadyLogin(iPhotoMessage, iCallBackAfterScreenShot, iCallBack);
          else
            mTakeScreenshot_CallBack(false);
        }
        );
      }
      catch (Exception iError)
      {
        Debug.Log("Error Msg" + iError.Message);
        mTakeScreenshot_CallBack(false);
      }
    }
    else
    {
      TakeScreenShotAndPost_AlreadyLogin(iPhotoMessage, iCallBackAfterScreenShot, iCallBack);
    }
  }

  /// <summary>
  /// After publish_actions is confirmed, stores the message (cut to 100 characters) and both
  /// callbacks, starts the capture, and calls iCallBackAfterScreenShot 0.2 seconds later whether or
  /// not the upload has finished.
  /// </summary>
  void TakeScreenShotAndPost_AlreadyLogin(string iPhotoMessage, Action iCallBackAfterScreenShot, Action<bool> iCallBack)
  {

    ReAuthorizeWithReadPermissions(new string[] { "publish_actions" }, (bool iReult) =>
    {
      if (iReult == true)
      {
        if (iPhotoMessage.Length > 100)
          iPhotoMessage = iPhotoMessage.Substring(0, 100);

        mTakeScreenshot_CallBack = iCallBack;
        m_CallBackAfterScreenShot = iCallBackAfterScreenShot;
        m_PhotoMessage = iPhotoMessage;

        // StartCoroutine and Invoke below look methods up by their string names, so renaming
        // TakePictureCoroutine or Call_CallBack_AfterScreenShot silently stops them from running.
        StartCoroutine("TakePictureCoroutine");

        Invoke("Call_CallBack_AfterScreenShot", 0.2f);
      }
      else
      {
        mTakeScreenshot_CallBack(false);
      }
    }
    );
  }

  void Call_CallBack_AfterScreenShot()
  {
    // The after-screenshot callback is optional; a null one is skipped.
    if (m_CallBackAfterScreenShot != null)
      m_CallBackAfterScreenShot();
  }

  IEnumerator TakePictureCoroutine()
  {
    // ReadPixels copies from the current render target, so the capture waits until the frame is
    // fully drawn.
    yield return new WaitForEndOfFrame();
    var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
    tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
    tex.Apply();

    m_TextureToBytes = tex.EncodeToPNG();
    // Only the PNG bytes are kept; the full-screen RGB24 texture is destroyed right after
    // encoding.
    Destroy(tex);

    TakeScreenShotAndPost();
  }

  /// <summary>
  /// Posts the stored bytes with m_PhotoMessage; the loginFailed handler stays attached until the
  /// completion handler or a login failure removes it.
  /// </summary>
  void TakeScreenShotAndPost()
  {
    FacebookManager.loginFailedEvent += loginFailedEvent_TakeScreenShotAndPost;
    byte[] bytes = null;
    bytes = m_TextureToBytes;
    Prime31.Facebook.instance.postImage(bytes, m_PhotoMessage, completionHandler_TakeScreenShotAndPost);
  }
  void loginFailedEvent_TakeScreenShotAndPost(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_TakeScreenShotAndPost;
    Debug.Log("TeldatiaFacebook_PORPG Facebook login failed: " + error.message);
    mTakeScreenshot_CallBack(false);
  }
  /// <summary>
  /// A non-null error reports false; otherwise the result object is logged and the callback
  /// receives true.
  /// </summary>
  void completionHandler_TakeScreenShotAndPost(string error, object result)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_TakeScreenShotAndPost;
    if (error != null)
    {
      Debug.LogWarning("TeldatiaFacebook_PORPG  Post Err =" + error);
      mTakeScreenshot_CallBack(false);
    }
    else
    {
      Debug.LogWarning("TeldatiaFacebook_PORPG Post Success ");
      Utils.logObject(result);
      mTakeScreenshot_CallBack(true);
    }
  }
  #endregion


  #region Custom FBPIC function

  /// <summary>
  /// Set once by SetFbDefaultPic_Shader_And_PicSizeFromNetWork and read by isSet_DefaultPic and
  /// GetFbPicMaterialDic.
  /// </summary>
  bool m_Init_be_Called = false;

  public bool isSet_DefaultPic
  {
    get
    {
      return m_Init_be_Called;
    }
  }

  /// <summary>
  /// 預設顯示圖片
  /// </summary>
  Texture2D m_FbPicDefault;

  /// <summary>
  /// Shader 陰影效果
  /// </summary>
  Shader m_MaterialShader;


  /// <summary>
  /// 臉書照片大小
  /// 防止 50x50 圖片 , 轉成太多 1024x1024 , 太雜亂， 自動放大
  /// </summary>
  int m_FBPicSize_Height = 50;

  /// <summary>
  /// 臉書照片大小
  /// 防止 50x50 圖片 , 轉成太多 1024x1024 , 太雜亂， 自動放大
  /// </summary>
  int m_FBPicSize_Width = 50;

  /// <summary>
  /// 從網路下載，臉書照片大小
  /// </summary>
  int m_FBPicSizeFromNetWork_Height = 50;

  /// <summary>
  /// 從網路下載，臉書照片大小
  /// </summary>
  int m_FBPicSizeFromNetWork_Width = 50;

  /// <summary>
  /// Tint applied to each placeholder material created in GetFbPicMaterialDic.
  /// </summary>
  Color m_ShaderColor = Color.white;

  /// <summary>
  /// 最大存在記憶體照片數量, 超過則丟掉舊圖保持量
  /// </summary>
  int m_MostPicNumber_InMemory = 400;


  /// <summary>
  /// 等待清單的排程方式: 
  /// Normal 都以新的放在尾端
  /// CurrentToBeFirst 把現有的插隊到隊列首位，更接近現有需求
  /// CurrentToBeFirst_OthersDie 把現有的插隊到隊列首位，現有其他的全部捨棄， 最接近現有需求
  /// </summary>
  WaittingQueuePolicy m_WaittingQueuePolicy = WaittingQueuePolicy.CurrentToBeFirst;
  /// <summary>
  /// CurrentToBeFirst_OthersDie has no case of its own in GetFbPicMaterialDic's switch, so it takes
  /// the default branch and appends.
  /// </summary>
  enum WaittingQueuePolicy
  {
    Normal,
    CurrentToBeFirst,
    CurrentToBeFirst_OthersDie
  }

  #endregion Custom FBPIC function

  #region 底層組合實作 FB pic function

  /// <summary>
  /// One Material per id handed to callers; downloads and evictions swap the texture on these same
  /// instances, so holders of a Material see updates without calling again.
  /// </summary>
  Dictionary<string, Material> m_FbMaterialDic = new Dictionary<string, Material>();
  /// <summary>
  /// Pending ids, front first; Update always takes index 0 next.
  /// </summary>
  List<string> m_WaittingDownLoadFbidList = new List<string>();
  /// <summary>
  /// Id whose download is in progress, or empty when none is.
  /// </summary>
  string m_CurrentDLFbID = string.Empty;
  /// <summary>
  /// Texture cache used only by the GameObject picture path.
  /// </summary>
  Dictionary<string, Texture2D> m_FBTextureList = new Dictionary<string, Texture2D>();
  /// <summary>
  /// Ids whose material shows a downloaded texture, oldest first, used for eviction.
  /// </summary>
  List<string> m_CompleteDL_list = new List<string>();
  /// <summary>
  /// Failure count per id; counts only grow and are not reset after a later success.
  /// </summary>
  Dictionary<string, int> m_PicDownLoadErrorCount = new Dictionary<string, int>();
  string m_PhotoMessage = string.Empty;

  #endregion


  /// <summary>
  /// Splits a comma-separated id list, gives each new id a placeholder material and queues its
  /// download; ids already downloading, queued or complete are not queued again. Returns the whole
  /// dictionary, including ids from earlier calls.
  /// </summary>
  public Dictionary<string, Material> GetFbPicMaterialDic(string iFbIdQueue)
  {
    if (m_Init_be_Called == false)
    {
      Debug.LogError("TeldatiaFacebook_PORPG 需要先呼叫 SetFbDefaultPic_Shader_And_PicSizeFromNetWork () ");
      return m_FbMaterialDic;
    }

    string[] iFbIdArr = iFbIdQueue.Split(',');

    if (iFbIdArr == null)
      return m_FbMaterialDic;

    if (iFbIdArr.Length <= 0)
      return m_FbMaterialDic;

    int bCurrentPos = 0;
    for (int i = 0; i < iFbIdArr.Length; i++)
    {

      // Queued ids are moved to the front in request order: queue [A,B] and request "B,C" moves B
      // to 0, then C is inserted at 1, giving [B,C,A].
      if (m_CurrentDLFbID == iFbIdArr[i] || m_WaittingDownLoadFbidList.Contains(iFbIdArr[i]) || m_CompleteDL_list.Contains(iFbIdArr[i]))
      {
        if (m_WaittingDownLoadFbidList.Contains(iFbIdArr[i]))
        {
          m_WaittingDownLoadFbidList.Remove(iFbIdArr[i]);
          m_WaittingDownLoadFbidList.Insert(bCurrentPos, iFbIdArr[i]);
          bCurrentPos++;
        }
        continue;
      }

      // 放預設pic
      if (!m_FbMaterialDic.ContainsKey(iFbIdArr[i]))
      {
        Material bMaterial = new Material(m_MaterialShader);
        bMaterial.color = m_ShaderColor;
        bMaterial.mainTexture = m_FbPicDefault;
        m_FbMaterialDic.Add(iFbIdArr[i], bMaterial);
      }

      // 開始真正下載照片(後台執行) , 按照優先級:目前顯示的,最新的 
      switch (m_WaittingQueuePolicy)
      {
        case WaittingQueuePolicy.CurrentToBeFirst:
          // bCurrentPos keeps this call's ids in their given order ahead of older queued ids.
          m_WaittingDownLoadFbidList.Insert(bCurrentPos, iFbIdArr[i]);
          bCurrentPos++;
          break;
        case WaittingQueuePolicy.Normal:
          m_WaittingDownLoadFbidList.Add(iFbIdArr[i]);
          break;
        default:
          m_WaittingDownLoadFbidList.Add(iFbIdArr[i]);
          break;
      }

    }

    return m_FbMaterialDic;

  }

  #region ### PrintWaittingQueue ###
  /// <summary>
  /// Logs the queue as "[A] ,[B]" for debugging.
  /// </summary>
  void PrintWaittingQueue()
  {
    string bTotal = string.Empty;
    for (int i = 0; i < m_WaittingDownLoadFbidList.Count; i++)
    {
      if (i == 0)
        bTotal += "[" + m_WaittingDownLoadFbidList[i] + "]";
      else
        bTotal += " ,[" + m_WaittingDownLoadFbidList[i] + "]";
    }

    Debug.Log("TeldatiaFacebook_PORPG :" + bTotal);
  }
  #endregion ========================================== 

  /// <summary>
  /// Each id gets at most four download attempts before it is dropped from the queue.
  /// </summary>
  const int Const_MostDownLoadErrorCount = 4;

  bool m_DownLoading = false;
  /// <summary>
  /// m_DownLoading limits picture downloads to one at a time; each frame with no download running
  /// starts the next queued id.
  /// </summary>
  void Update()
  {
    #region 真正開始下載 FB Pic

    if (m_WaittingDownLoadFbidList.Count > 0 && m_DownLoading == false)
    {
      m_CurrentDLFbID = m_WaittingDownLoadFbidList[0];
      m_WaittingDownLoadFbidList.RemoveAt(0);

      StartCoroutine(
              GetFbPicture_Coroutine(
                  m_CurrentDLFbID,
              m_FBPicSizeFromNetWork_Height.ToString(),
              m_FBPicSizeFromNetWork_Width.ToString()
              )
          );
    }


    #endregion ================================= 
  }

  /// <summary>
  /// 取得 Facebook 的 自訂 照片
  /// </summary>
  /// <param name="iFBID">I FBI.</param>
  /// <param name="iHeight">I height.</param>
  /// <param name="iWidth">I width.</param>
  IEnumerator GetFbPicture_Coroutine(string iFBID, string iHeight, string iWidth)
  {
    // Set before the first yield so Update cannot start a second download in the same wait.
    m_DownLoading = true;
    string aUrl = string.Format(FaceBookURL, iFBID, iHeight, iWidth);
    WWW aWWW = new WWW(aUrl);
    yield return aWWW;

    if (aWWW.error == null)
    {
      // The material entry exists because GetFbPicMaterialDic creates it before queueing, and
      // retries re-queue only ids that already have one.
      m_FbMaterialDic[iFBID].mainTexture = aWWW.texture;

      //處理write off
      m_CompleteDL_list.Add(iFBID);
      // With the default limit of 400, the 401st completion puts the oldest material back on the
      // placeholder and removes it from the list; a later GetFbPicMaterialDic call can queue that
      // id again.
      if (m_CompleteDL_list.Count > m_MostPicNumber_InMemory)
      {
        m_FbMaterialDic[m_CompleteDL_list[0]].mainTexture = m_FbPicDefault; //memery 會佔用 1/2
        m_CompleteDL_list.RemoveAt(0);
      }

    }
    else
    {
      // First failure stores 1 and re-queues at the back; the fourth failure reaches
      // Const_MostDownLoadErrorCount and the id is dropped, though a later request can queue it
      // again.
      string bCurrentFBid = iFBID;
      if (m_PicDownLoadErrorCount.ContainsKey(bCurrentFBid))
        m_PicDownLoadErrorCount[bCurrentFBid]++;
      else
        m_PicDownLoadErrorCount.Add(bCurrentFBid, 1);

      if (m_PicDownLoadErrorCount[bCurrentFBid] >= Const_MostDownLoadErrorCount)
      {
        //丟棄此 fb id ,置之不再下載 
        Debug.Log("TeldatiaFacebook_PORPG 丟棄此 fb id ,置之不再下載 , Drop = " + bCurrentFBid);
      }
      else
      {
        //等等重新排隊下載
        m_WaittingDownLoadFbidList.Add(bCurrentFBid);
      }
    }

    // Clearing both lets the next Update start a new download, including a retry just queued
    // above.
    m_CurrentDLFbID = string.Empty;
    m_DownLoading = false;
  }



  Action<bool, string, string> mGetFB_id_CallBack;

  /// <summary>
  /// Get FBID
  /// </summary>
  /// <param name="iCallBack">If set to <c>true</c> FB ID.</param>
  public void GetFbid(Action<bool, string, string> iCallBack)
  {
    mGetFB_id_CallBack = iCallBack;
    FacebookManager.loginFailedEvent += loginFailedEvent_GetFbid;
    Prime31.Facebook.instance.getMe((string error, FacebookMeResult result) =>
                {
                  if (error != null || result == null)
                  {
                    FacebookManager.loginFailedEvent -= loginFailedEvent_GetFbid;
                    Debug.Log("TeldatiaFacebook_PORPG Get FB id Error = " + error);
                    Logout();
                    mGetFB_id_CallBack(false, string.Empty, string.Empty);
                  }
                  else
                  {
                    FacebookManager.loginFailedEvent -= loginFailedEvent_GetFbid;
                    Debug.Log("TeldatiaFacebook_PORPG FB id = " + result.id);
                    mGetFB_id_CallBack(true, result.id, result.name);
                  }
                }
        );
  }

  void loginFailedEvent_GetFbid(P31Error error)
  {
    FacebookManager.loginFailedEvent -= loginFailedEvent_GetFbid;
    Debug.Log("TeldatiaFacebook_PORPG Facebook login failed: " + error.message);
    Logout();
    mGetFB_id_CallBack(false, error.message, string.Empty);
  }
}
