/*
 * Shared state for one update run: node identity and type, server answers, retry and timeout
 * settings, collected error text, the local and latest node lists, and the derived download and
 * delete sets. Tasks read and write it in chain order, and a non-empty Error makes later tasks
 * stop. The four-argument Init resets the per-run fields at the start of a run, and
 * TordaRixUpdates calls the parameterless Init at the end. The local node MD5 is kept as a small
 * text file in the asset folder. ProgressData turns totals, finished amounts and the current
 * file's helper progress into byte and count figures.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class TordaRixUpdatesData {

	// Singleton
	private static TordaRixUpdatesData instance = null;

	/// <summary>
	/// None is the reset state. Off and On come from FormatNodeStatus.
	/// </summary>
	public enum eNodeStatus
	{
		None,
		Off,
		On
	}

	private TordaRixUpdatesData (string iAppId)
	{
		appId = iAppId;
	}

	public static void CreateInstance(string iAppId)
	{
		if (instance == null) {

			instance = new TordaRixUpdatesData (iAppId);
		}
	}
	/// <summary>This calss is Singleton</summary>
	public static TordaRixUpdatesData Instance {
		get{ return instance;}
	}

	/// <summary>This calss is Singleton</summary>
	public static void DestroyInstance()
	{
		instance = null;
	}

	/// <summary>Static(In memory) data</summary>
	private string appId = string.Empty;
	public string AppId
	{
		get{ return appId;}
	}
	private string nodeId = string.Empty;
	public string NodeId {
		get{ return nodeId;}

		set{ 
			// Null becomes an empty string, so comparisons with string.Empty, as in
			// CompareNodeMd5, hold.
			nodeId = value!=null? value : string.Empty;
		}
	}
	private NodeType nodeType = NodeType.Regist;
	public NodeType NodeType {
		get{ return nodeType;}
		set{ 
			nodeType = value;
		}
	}
	private string nodeMd5 = string.Empty;
	public string NodeMd5 {
		get{ return nodeMd5;}

		set{ 
			nodeMd5 = value!=null? value : string.Empty;
		}
	}
	private eNodeStatus nodeStatus = eNodeStatus.None;
	public eNodeStatus NodeStatus {
		get{ return nodeStatus;}
		set{ 
			nodeStatus = value;
		}
	}
	private string nodeUrlRoot = string.Empty;
	public string NodeUrlRoot {
		get{ return nodeUrlRoot;}

		set{ 
			nodeUrlRoot = value!=null? value : string.Empty;
		}
	}
	private string fileUrlRoot = string.Empty;
	public string FileUrlRoot {
		get{ return fileUrlRoot;}

		set{ 
			fileUrlRoot = value!=null? value : string.Empty;
		}
	}
	/// <summary>
	/// Init resets this to true. An exact MD5 match in CompareNodeMd5 sets it false.
	/// </summary>
	private bool isNeedUpdate = true;
	public bool IsNeedUpdate {
		get{ return isNeedUpdate;}
		set{ 
			isNeedUpdate = value;
		}
	}
	private int resendTime = 1;
	public int ResendTime {
		get{ return resendTime;}

		set{ 
			// Negative values become 1, and 0 is kept. For example, -2 is stored as 1.
			resendTime = value>=0? value : 1;
		}
	}
	private float timeout = 1f;
	public float Timeout {
		get{ return timeout;}

		set{ 
			// Negative values become 1, and 0 is kept, the same as ResendTime.
			timeout = value>=0f? value : 1f;
		}
	}
	private string error = string.Empty;
	public string Error {
		get{ return error;}
	}
	/// <summary>
	/// Each error is stored with a trailing newline, so two calls with "x" give "x\nx\n". Any
	/// non-empty value makes later tasks stop.
	/// </summary>
	public void AddError(string iError)
	{
		error += iError + "\n";
	}
	/// <summary>
	/// Local node list as a Hashtable keyed by file path, filled before CompareFileMd5 reads it.
	/// </summary>
	private Hashtable currentList;
	public Hashtable CurrentList {
		get{ return currentList;}
		set{ 
			currentList = value;
		}
	}
	private Hashtable destList;
	public Hashtable DestList {
		get{ return destList;}
		set{ 
			destList = value;
		}
	}
	private Dictionary<string, uint> downloadList;
	public Dictionary<string, uint> DownloadList {
		get{ return downloadList;}
		set{ 
			downloadList = value;
		}
	}
	private List<string> deleteList;
	public List<string> DeleteList {
		get{ return deleteList;}
		set{
			deleteList = value;
		}
	}
	private ProgressData progressInfo;
	public ProgressData ProgressInfo {
		get{ return progressInfo;}
	}

	public bool HasLocalNodeMd5()
	{
		return string.IsNullOrEmpty (GetNodeMd5 ()) ? false : true;
	}

	public void SaveNodeMd5()
	{
		SaveNodeMd5 (nodeMd5);
	}


	/// <summary>For write md5</summary>
	public void SaveNodeMd5(string iNodeMd5)
	{
		// Writes to <storage>/AssetBundles/nodeMD5_<nodeId>.txt. It needs a non-empty nodeId, and
		// an empty MD5 is written while null is refused.
		if (!string.IsNullOrEmpty (nodeId) && iNodeMd5!=null) {

			new SoftUpdatesWriter ().WriteToFile (
				string.Format ("{0}.txt",TordaRixUpdatesConfig.MergeLocalFilePath (string.Format ("{0}_{1}", TordaRixUpdatesConfig.Instance.JSON_NODE_MD5, nodeId)))
				, iNodeMd5);
		} else {

			oldDebug.LogWarning(string.Format("Set NodeMd5(NodeID:{0}) fail.", iNodeMd5));
		}
	}

	public string GetNodeMd5()
	{
		// The path is built outside the try, so a folder-check exception from MergeLocalFilePath
		// reaches the caller. Only read errors are caught and give an empty string.
		string _path = string.Format ("{0}.txt",TordaRixUpdatesConfig.MergeLocalFilePath (string.Format ("{0}_{1}", TordaRixUpdatesConfig.Instance.JSON_NODE_MD5, nodeId)));
		try
		{
			if (File.Exists(_path))
			{
				using (StreamReader file = new StreamReader(_path))
				{					
					if (file != null)
					{
						// Trimming drops surrounding whitespace or a trailing newline, which would
						// otherwise spoil the equality test in CompareNodeMd5.
						string savedNodeMd5 = file.ReadToEnd().Trim();
						file.Close();
						return savedNodeMd5;
					}
					return string.Empty;
				}
			}
			else
			{
				return string.Empty;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
			return string.Empty;
		}
	}


	/// <summary>
	/// "0" maps to Off and "1" to On. Any other value, null included, throws NotSupportedException.
	/// </summary>
	public eNodeStatus FormatNodeStatus(string iNodeStatus)
	{
		switch (iNodeStatus) {

		case "0":
			return eNodeStatus.Off;
		case "1":
			return eNodeStatus.On;
		default:
			throw new System.NotSupportedException ("not support this type : " + iNodeStatus);
		}
	}

	/// <summary>Dynamic(Calling method) data</summary>
	public void Init()
	{
        // The same defaults as TordaRixUpdates.RESEND_TIME (3) and TIMEOUT (30).
        Init (string.Empty, NodeType.Regist, 3, 30);
	}

	public void Init(string iNodeId, NodeType iNodeType, int iResendTime, float iTimeout)
	{
		// NodeId, Timeout and ResendTime go through their setters, so null and negative values are
		// coerced. nodeUrlRoot and appId are not touched here.
		NodeId = iNodeId;
		NodeType = iNodeType;
		nodeMd5 = string.Empty;
		nodeStatus = eNodeStatus.None;
		fileUrlRoot = string.Empty;
		isNeedUpdate = true;
		Timeout = iTimeout;
		ResendTime = iResendTime;
		error = string.Empty;
		currentList = null;
		destList = null;
		downloadList = null;
		deleteList = null;

		// A fresh ProgressData each run, so no progress carries over from the previous run.
		progressInfo = new ProgressData ();
	}
}

/// <summary>
/// Progress figures for a download batch and for the whole node. Completed amounts are set by
/// callers, and the current file's share comes from its helper's progress fraction.
/// </summary>
public class ProgressData
{
	public ProgressData()
	{
	}

	private string fileName = string.Empty;
	public string FileName {
		get{ return fileName;}
		set{ 
			fileName = value!=null? value : string.Empty;
		}
	}
	private uint fileSize = 0;
	public uint FileSize {
		get{ return fileSize;}
		set{ 
			fileSize = value>=0? value : 0;
		}
	}
	private TeldatiaHttpHelper fileHttpHelper;
	public uint FileCurrentSize {
		// File size times the helper's progress fraction, truncated, for example 1000 × 0.25 =
		// 250.
		get{ return fileHttpHelper!=null? (uint)(fileSize*(fileHttpHelper.progress)) : 0;}
	}
	public float FileProgress {
		get{ return fileHttpHelper!=null? fileHttpHelper.progress : 0f;}
	}

	public TeldatiaHttpHelper FileHttpHelper {
		get{ return fileHttpHelper;}
		set{ 
			fileHttpHelper = value!=null? value : null;
		}
	}

	private uint nodeTotalSize = 0;
	public uint NodeTotalSize {
		get{ return nodeTotalSize;}
		set{ 
			nodeTotalSize = value>=0? value : 0;
		}
	}
	public uint NodeCurrentSize {
		// Bytes outside the present batch count as done. With NodeTotalSize 5000, TotalSize 2000
		// and CurrentSize 500, the result is 3500.
		get{ return NodeTotalSize - TotalSize + CurrentSize;}
	}
	private int nodeTotalCount = 0;
	public int NodeTotalCount {
		get{ return nodeTotalCount;}
		set{ 
			nodeTotalCount = value>=0? value : 0;
		}
	}
	public int NodeCurrentCount {
		// The count version of NodeCurrentSize, with items outside the present batch counted as
		// done.
		get{ return NodeTotalCount - TotalCount + CurrentCount;}
	}
	public float NodeProgress {
		// Returns 0 until a total is set, which avoids a division by zero.
		get{ return NodeTotalSize!=0? (float)NodeCurrentSize / NodeTotalSize : 0f;}
	}

	/// <summary>TotalSize - CurrentSize = The rest.</summary>
	private uint presentTotalSize = 0;
	public uint TotalSize {
		get{ return presentTotalSize;}
		set{ 
			presentTotalSize = value>=0? value : 0;
		}
	}
	/// <summary>Load size</summary>
	private uint presentCurrentSize = 0;
	/// <summary>
	/// Sets the bytes already finished in this batch. CurrentSize adds the file still in progress.
	/// </summary>
	public uint DestSize {
		get{ return presentCurrentSize;}
		set{ 
			presentCurrentSize = value>=0? value : 0;
		}
	}
	/// <summary>Download size in future.</summary>
	public uint CurrentSize {
		// Bytes finished plus the current file's share. With DestSize 400 and a 1000-byte file at
		// 0.1, it is 500.
		get{ return presentCurrentSize + FileCurrentSize;}
	}

	/// <summary>TotalCount - CurrentCount = The rest.</summary>
	private int presentTotalCount = 0;
	public int TotalCount {
		get{ return presentTotalCount;}
		set{ 
			presentTotalCount = value>=0? value : 0;
		}
	}
	/// <summary>Load count</summary>
	private int presentCurrentCount = 0;
    public int CurrentCount {
		get{ return presentCurrentCount;}
		set{ 
			presentCurrentCount = value>=0? value : 0;
		}
	}
    /// <summary>
    /// CurrentSize over TotalSize. In the example above with TotalSize 2000, that is 0.25.
    /// </summary>
    public float Progress {
		get{ return presentTotalSize!=0? (float)CurrentSize / presentTotalSize : 0f;}
	}

	private float time = 0f;
	public float Speed {
		// The setter stores a start time in seconds, such as Time.time. The getter divides
		// CurrentSize by the seconds elapsed and truncates the result, so 3000 bytes over 2 s give
		// 1500. It is 0 when no start was set or no time has passed.
		get{ return time!=0 && Time.time!=time ? (int)((float)CurrentSize / (Time.time - time)) : 0;}
		set{ 
			time = value>=0? value : 0f;
		}
	}
}
