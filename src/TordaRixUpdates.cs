/*
 * Singleton entry point that runs update task chains for one node and loads node assets. Each
 * entry method checks and sets the isWorking lock, resets the shared TordaRixUpdatesData with the
 * call's settings, and links tasks through their constructors into a chain. It then starts the
 * head task. The last task is an UpdateEnd whose handler reads the results, resets the shared
 * data, releases the lock and calls the caller back. The head task's handler also starts that
 * UpdateEnd. CreateInstance must run first, because it creates the config and data singletons that
 * every method reads.
 */
using System.Collections;
using UnityEngine;
using System;

public class TordaRixUpdates
{
    /// <summary>
    /// Default retry count and timeout, passed through to TordaRixUpdatesData.Init.
    /// </summary>
    public const int RESEND_TIME = 3;
    public const float TIMEOUT = 30f;

    /// <summary>Static(In memory) data</summary>
    private static TordaRixUpdates instance = null;
    /// <summary>Dynamic(Calling method) data</summary>
    private bool isWorking = false;
    /// <summary>
    /// Holds the outcome of the last UpdateNode run, and it is only set there.
    /// </summary>
    private bool isSuccess = false;

    /// <summary>
    /// Both CreateInstance calls do nothing when their singleton already exists, so the appId of
    /// the first creation is kept.
    /// </summary>
    private TordaRixUpdates (string iAppId)
    {
        TordaRixUpdatesConfig.CreateInstance ();
        TordaRixUpdatesData.CreateInstance (iAppId);
    }

    public static void CreateInstance (string iAppId)
    {
        if (instance == null) {

            instance = new TordaRixUpdates (iAppId);
        }
    }

    public static TordaRixUpdates Instance {
        get{ return instance;}
    }

    /// <summary>
    /// Only this singleton is cleared. The config and data singletons survive, so a later
    /// CreateInstance keeps the old appId.
    /// </summary>
    public static void DestroyInstance ()
    {
        instance = null;
    }

    public bool IsWorking {
        get{ return isWorking;}
    }

    public bool IsSuccess {
        get{ return isSuccess;}
    }

    /// <summary>
    /// Init replaces the ProgressData object on every run, so a reference kept from an earlier run
    /// stops updating.
    /// </summary>
    public ProgressData ProgressInfo {
        get{ return TordaRixUpdatesData.Instance.ProgressInfo;}
    }

    /// <summary>
    /// Runs the check-only chain, with no download, delete or write, and reports whether an update
    /// is needed and how many bytes it would download. If another run holds the lock, this returns
    /// after a warning and the callback is never called.
    /// </summary>
    public void IsNeedUpdate(string iNodeId, NodeType iNodeType, Action<bool,uint> iFinishCallBack, int iResendTime = RESEND_TIME, float iTimeout = TIMEOUT)
    {
        if (isWorking) {

            oldDebug.LogWarning ("UpdateNode is handle, can't jump the queue.");

            return;
        }

        isWorking = true;

        // Set properties.
        TordaRixUpdatesData.Instance.Init (iNodeId, iNodeType, iResendTime, iTimeout);

        // Queue production.
        TordaRixUpdatesTask _updateEnd = new UpdateEnd (null);

        _updateEnd.OnUpdateFinish = delegate(object[] iParmas) {

            // Adds up the sizes of the files queued for download, for example a:100 and b:250 give
            // 350. The value is 0 when nothing is queued.
            uint _size =0;

            if(TordaRixUpdatesData.Instance.DownloadList!=null)
            {
                foreach(var _data in TordaRixUpdatesData.Instance.DownloadList)
                {
                    _size+=_data.Value;
                }
            }

            Debug.LogWarning("NeedDown : " + _size);
            // The flag must be read before Init, which resets IsNeedUpdate to true and
            // DownloadList to null.
            bool _isNeed = TordaRixUpdatesData.Instance.IsNeedUpdate;

            // End handle.
            TordaRixUpdatesData.Instance.Init ();

            // Unlock.
            isWorking = false;
      
            // Finish call back.
            if (iFinishCallBack != null) {
                iFinishCallBack (_isNeed, _size);
            }
        };

        // Order of the chain: host check, node-MD5 request, MD5 comparison, local list load,
        // latest list request, file comparison, then UpdateEnd. Each task's Work either calls
        // NextTask or Stop.
        TordaRixUpdatesTask _deleteNodeAssets = new CheckSoftUpdatesServer (
            new RequestNodeMd5 (
                new CompareNodeMd5 (
                    new LoadLocalNodeList (
                        new RequestNodeList (
                            new CompareFileMd5 (
                                _updateEnd
                            )
                        )
                    )
                )
            )
        );
        // Logs any messages, such as the "Network error" from CheckSoftUpdatesServer.Finish. It
        // then starts UpdateEnd directly, so the lock is still released and the callback still
        // runs.
        _deleteNodeAssets.OnUpdateFinish = delegate(object[] iParmas) {

            if (iParmas != null && iParmas.Length > 0) {
                foreach (object _text in iParmas) {

                    oldDebug.LogWarning (_text);
                }
            }

            _updateEnd.Start();
        };
        _deleteNodeAssets.Start ();
    }


    /// <summary>
    /// Same as the full overload, but with no completion callback.
    /// </summary>
    public void UpdateNode(string iNodeId, NodeType iNodeType, int iResendTime = RESEND_TIME, float iTimeout = TIMEOUT)
    {
        UpdateNode (iNodeId, iNodeType, null, iResendTime, iTimeout);
    }

    /// <summary>
    /// Runs the full update: the same checks as IsNeedUpdate, then it downloads and writes assets,
    /// deletes dropped files, and saves the node list and MD5. Success means no task added an
    /// error.
    /// </summary>
    public void UpdateNode(string iNodeId, NodeType iNodeType, Action<bool> iFinishCallBack, int iResendTime = RESEND_TIME, float iTimeout = TIMEOUT)
    {
        if (isWorking) {

            oldDebug.LogWarning ("UpdateNode is handle, can't jump the queue.");

            return;
        }

        isWorking = true;

        // Set properties.
        TordaRixUpdatesData.Instance.Init (iNodeId, iNodeType, iResendTime, iTimeout);

        // Queue production.
        TordaRixUpdatesTask _updateEnd = new UpdateEnd (null);

        _updateEnd.OnUpdateFinish = delegate(object[] iParmas) {

            // Error is checked before Init clears it, because Init wipes the text that tasks
            // collected through AddError.
            if (string.IsNullOrEmpty (TordaRixUpdatesData.Instance.Error)) {

                isSuccess = true;

                oldDebug.Log (string.Format ("SoftUpdates success! NodeID: {0}({1})", TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType));
            } else {

                isSuccess = false;

                oldDebug.Log (string.Format ("SoftUpdates fail! NodeID: {0}({1}), error: \n{2}", TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType, TordaRixUpdatesData.Instance.Error));
            }

            // End handle.
            TordaRixUpdatesData.Instance.Init ();

            // Unlock.
            isWorking = false;

            // Finish call back.
            if (iFinishCallBack != null) {
                // Passes the isSuccess field, which Init does not reset, so the result survives
                // the clean-up above.
                iFinishCallBack (isSuccess);
            }
        };

        TordaRixUpdatesTask _deleteNodeAssets = new CheckSoftUpdatesServer (
            new RequestNodeMd5 (
                new CompareNodeMd5 (
                    new LoadLocalNodeList (
                        new RequestNodeList (
                            new CompareFileMd5 (
								new RequestAndWriteNodeAssets(
									new DeleteNodeAssets(
                                        new WriteNodeListAndMd5 (
                                            _updateEnd
                                        )
                                    )
                                )
                            )
                        )
                    )
                )
            )
        );
        _deleteNodeAssets.OnUpdateFinish = delegate(object[] iParmas) {

            if (iParmas != null && iParmas.Length > 0) {
                foreach (object _text in iParmas) {

                    oldDebug.LogWarning (_text);
                }
            }

            _updateEnd.Start();
        };
        _deleteNodeAssets.Start ();
    }


    /// <summary>
    /// Tries the local copy first through the two-argument overload. When the bytes are null, it
    /// falls back to the server overload. The fallback always calls iGetBytes, with null after a
    /// logged failure.
    /// </summary>
    public void LoadAsset(string iFileSubPath, Action<byte[]> iGetBytes, string iNodeId, NodeType iNodeType)
    {
        Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
            if (iWebHttpHelper.bytes == null) {
                oldDebug.LogWarning (string.Format ("Load a file({0}) fail.", iFileSubPath));
            }

            iGetBytes (iWebHttpHelper.bytes);
        };
        Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {

            if (iHttpHelper.bytes != null) {
                iGetBytes (iHttpHelper.bytes);
            } else {
                // This resolves to the private server overload with 1 retry and a timeout of 1.
                // That overload shares the isWorking lock, so during an update or another load it
                // returns with a warning and iGetBytes is never called.
                LoadAsset (iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType);
            }
        };
        LoadAsset (iFileSubPath, _getHttpHelper);
    }

    public void LoadAsset(string iFileSubPath, Action<string> iGetText, string iNodeId, NodeType iNodeType)
    {
        Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
            // Only an exact empty string counts as a failed load for text.
            if (iWebHttpHelper.text == string.Empty) {
                oldDebug.LogWarning (string.Format ("Load a file({0}) fail.", iFileSubPath));
            }

            iGetText (iWebHttpHelper.text);
        };
        Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {

            if (iHttpHelper.text != string.Empty) {
                iGetText (iHttpHelper.text);
            } else {
                LoadAsset (iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType);
            }
        };
        LoadAsset (iFileSubPath, _getHttpHelper);
    }

    /// <summary>
    /// Same local-then-server flow as the byte overload, keyed on a null texture.
    /// </summary>
    public void LoadAsset(string iFileSubPath, Action<Texture> iGetTexture, string iNodeId, NodeType iNodeType)
    {
        Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
            if (iWebHttpHelper.texture == null) {
                oldDebug.LogWarning (string.Format ("Load a file({0}) fail.", iFileSubPath));
            }

            iGetTexture (iWebHttpHelper.texture);
        };
        Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {

            if (iHttpHelper.texture != null) {
                iGetTexture (iHttpHelper.texture);
            } else {
                LoadAsset (iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType);
            }
        };
        LoadAsset (iFileSubPath, _getHttpHelper);
    }

    /// <summary>
    /// Same local-then-server flow, keyed on a null audio clip.
    /// </summary>
    public void LoadAsset(string iFileSubPath, Action<AudioClip> iGetAudioClip, string iNodeId, NodeType iNodeType)
    {
        Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
            if (iWebHttpHelper.audioClip == null) {
                oldDebug.LogWarning (string.Format ("Load a file({0}) fail.", iFileSubPath));
            }

            iGetAudioClip (iWebHttpHelper.audioClip);
        };
        Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {

            if (iHttpHelper.audioClip != null) {
                iGetAudioClip (iHttpHelper.audioClip);
            } else {
                LoadAsset (iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType);
            }
        };
        LoadAsset (iFileSubPath, _getHttpHelper);
    }

    /// <summary>
    /// Same local-then-server flow, keyed on a null AssetBundle.
    /// </summary>
    public void LoadAsset(string iFileSubPath, Action<AssetBundle> iGetAssetBundle, string iNodeId, NodeType iNodeType)
    {
        Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
            if (iWebHttpHelper.assetBundle == null) {
                oldDebug.LogWarning (string.Format ("Load a file({0}) fail.", iFileSubPath));
            }

            iGetAssetBundle (iWebHttpHelper.assetBundle);
        };
        Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {

            if (iHttpHelper.assetBundle != null) {
                iGetAssetBundle (iHttpHelper.assetBundle);
            } else {
                LoadAsset (iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType);
            }
        };
        LoadAsset (iFileSubPath, _getHttpHelper);
    }

    // From the server, need a check process.
    private void LoadAsset(string iFileSubPath, Action<TeldatiaHttpHelper> iGetAttpHelper, string iNodeId, NodeType iNodeType, int iResendTime=1, float iTimeout=1f)
    {
        // This shares the lock with UpdateNode and IsNeedUpdate, so any running update or load
        // rejects this call.
        if (isWorking) {

            oldDebug.LogWarning ("LoadAsset is handle, can't jump the queue.");

            return;
        }

        isWorking = true;

        // Set properties.
        TordaRixUpdatesData.Instance.Init (iNodeId, iNodeType, iResendTime, iTimeout);

        // Queue production.
        TordaRixUpdatesTask _loadFile = new UpdateEnd (null);

        // The lock is released before the download starts, so the HTTP request itself runs outside
        // the lock.
        _loadFile.OnUpdateFinish = delegate(object[] iParmas) {

            // Unlock.
            isWorking = false;

            // The URL is built from FileUrlRoot before Init below clears it. Reordering these
            // lines would request from an empty root.
            TeldatiaHttpHelper _httpHelper = TordaRixUpdatesConfig.Instance.GetURLofAssetInNode (iFileSubPath);
            _httpHelper.Send (
                delegate() {
                    // Finish call back.
                    iGetAttpHelper (_httpHelper);
                }
            );

            TordaRixUpdatesData.Instance.Init ();
        };

        // A short chain that only checks the host and requests the node MD5 before downloading.
        TordaRixUpdatesTask _deleteNodeAssets = new CheckSoftUpdatesServer (
            new RequestNodeMd5 (
                _loadFile
            )
        );
        _deleteNodeAssets.OnUpdateFinish = delegate(object[] iParmas) {

            if (iParmas != null && iParmas.Length > 0) {
                foreach (object _text in iParmas) {

                    oldDebug.LogWarning (_text);
                }
            }

            _loadFile.Start();
        };
        _deleteNodeAssets.Start ();
    }

    // Directly load local file.
    private void LoadAsset(string iFileSubPath, Action<TeldatiaHttpHelper> iGetAttpHelper)
    {
        TeldatiaHttpHelper _httpHelper = TordaRixUpdatesConfig.Instance.PostLoadLocalNodeAsset (iFileSubPath);
        _httpHelper.Send (
            delegate() {
                // Finish call back.
                iGetAttpHelper (_httpHelper);
            }
        );
    }
}
