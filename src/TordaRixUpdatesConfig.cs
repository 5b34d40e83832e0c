/*
 * Singleton that holds the JSON field names, the node-MD5 service root and builders for local
 * paths and HTTP helpers. Local files live under Application.persistentDataPath in an AssetBundles
 * folder, with node lists in its Lists subfolder. Asset paths are checked to stay inside that
 * folder. Most builders read NodeId, NodeType, NodeUrlRoot or FileUrlRoot from
 * TordaRixUpdatesData, so that singleton must exist and be initialized for the current run.
 */
using UnityEngine;
using System;
using System.IO;

public class TordaRixUpdatesConfig
{
    // Singleton
    private static TordaRixUpdatesConfig instance = null;

    // Local path.
    public static readonly string STORAGE_PATH = Application.persistentDataPath;
    /// <summary>
    /// Placed in front of an absolute local path to turn it into a file URL for TeldatiaHttpHelper.
    /// </summary>
    private const string PATH_ROOT = "file:///";
    private const string PATH_LISTS = "AssetBundles/Lists/";
    private const string PATH_FILES = "AssetBundles/";

    // JSON
    public readonly string JSON_NODE_MD5_URL_ROOT;
    public readonly string JSON_NODE_MD5;
    public readonly string JSON_NODE_STATUS;
    public readonly string JSON_NODE_URL_ROOT;
    public readonly string JSON_FILE_URL_ROOT;
    private readonly string JSON_LIST_EXTENSION = ".txt";

    public TordaRixUpdatesConfig ()
    {
        try {
            // json
            JSON_NODE_MD5_URL_ROOT = "http://updates.example/get_app_node/";
            JSON_NODE_MD5 = "nodeMD5";
            JSON_NODE_STATUS = "status";
            JSON_NODE_URL_ROOT = "nodeList";
            JSON_FILE_URL_ROOT = "fileUrl";
        } catch (System.Exception _e) {

            throw _e;
        }
    }

    public static void CreateInstance ()
    {
        if (instance == null) {

            instance = new TordaRixUpdatesConfig ();
        }
    }

    /// <summary>This class is Singleton</summary>
    public static TordaRixUpdatesConfig Instance {
        get{ return instance;}
    }

    /// <summary>This class is Singleton</summary>
    public static void DestroyInstance ()
    {
        instance = null;
    }

    //-- Get Last Nodelist local path.
    public string MergeLocalListPath ()
    {
        // For NodeId "42" this gives <storage>/AssetBundles/Lists/42.txt. Unlike asset paths, it
        // is not run through the folder check.
        return STORAGE_PATH + "/" + PATH_LISTS + TordaRixUpdatesData.Instance.NodeId + JSON_LIST_EXTENSION;
    }

    //-- Get Assets local path.
    public static string MergeLocalFilePath (string iFileSubPath)
    {
        // For "ui/a.bundle" this gives <storage>/AssetBundles/ui/a.bundle. It throws
        // ArgumentException when the resolved path leaves that folder.
        string _path = string.Format ("{0}/{1}{2}", STORAGE_PATH, PATH_FILES, iFileSubPath);
        EnsureInsideFilesFolder (_path);
        return _path;
    }

    private static void EnsureInsideFilesFolder (string iPath)
    {
        // The base is normalized to end in exactly one separator, so a sibling folder such as
        // "AssetBundlesX" cannot pass the prefix test. A path like "../x" resolves outside and is
        // rejected. The comparison is ordinal and case-sensitive.
        string _base = Path.GetFullPath (STORAGE_PATH + "/" + PATH_FILES).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string _full = Path.GetFullPath (iPath);
        if (!_full.StartsWith (_base, StringComparison.Ordinal)) {
            throw new ArgumentException ("File path is outside the asset folder: " + iPath);
        }
    }

    //-- Check URL.
    public TeldatiaHttpHelper PostLoadLocalNodeList ()
    {
        return new TeldatiaHttpHelper (PATH_ROOT + MergeLocalListPath ());
    }

    public TeldatiaHttpHelper PostLoadLocalNodeAsset (string iFileSubPath)
    {
        return new TeldatiaHttpHelper (PATH_ROOT + MergeLocalFilePath (iFileSubPath));
    }

    // Return: NodeMd5, FileUrlRoot
    public TeldatiaHttpHelper PostRequestNodeMd5AndFileUrlRoot ()
    {
        // The request URL is the root plus "<NodeId>_<type suffix>", for example "42_R" for NodeId
        // 42 of type Regist.
        TeldatiaHttpHelper _httpHelper = new TeldatiaHttpHelper (
            JSON_NODE_MD5_URL_ROOT +
			string.Format("{0}_{1}", TordaRixUpdatesData.Instance.NodeId, FormatNodeType(TordaRixUpdatesData.Instance.NodeType))
        );
        oldDebug.Log (JSON_NODE_MD5_URL_ROOT);

        return _httpHelper;
    }

    //-- Get NodeList.
    public TeldatiaHttpHelper GetURLofNode ()
    {
        string _url = TordaRixUpdatesData.Instance.NodeUrlRoot;
        oldDebug.Log ("GetURLofNode _url : " + _url);

        return new TeldatiaHttpHelper (_url);
    }

    //-- Get Asset.
    public TeldatiaHttpHelper GetURLofAssetInNode (string iAssetName)
    {
        // The asset name is added with no separator, so FileUrlRoot must already end where the
        // name can follow.
        string _url = TordaRixUpdatesData.Instance.FileUrlRoot + iAssetName;
        oldDebug.Log ("GetURLofAssetInNode _url : " + _url);

        return new TeldatiaHttpHelper (_url);
    }

	/// <summary>
	/// Types without a case give an empty suffix, so the request ends in "42_".
	/// </summary>
	private string FormatNodeType(NodeType iNodeType)
	{
		switch (iNodeType)
		{
		case NodeType.Regist:
			return "R";
		case NodeType.Develop:
			return "R";
		default:
			return string.Empty;
		}
	}
}
