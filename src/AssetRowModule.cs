/*
 * Maps asset IDs to Resources folder paths or asset bundle names by reading header-plus-rows text
 * tables into five hashtables. Start rebuilds every table, fills the net native table from disk
 * and the Resources native and language picture tables from Resources, then fires
 * InitComplete_OutCallBack. StartLoadAssetRow_AfterSoftUpdate later adds the net and Resources
 * tables and calls the callback it is given. Lookups lowercase the ID and prefer an asset bundle
 * name over a Resources path. Within each pair they prefer the non-native table over the native
 * one, while the language picture table is read only through Get_AssetID_To_LanguagePath.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System;
using Debug = UnityEngine.Debug;

/// <summary>
/// 素材管理，代號轉路徑
/// </summary>
public class AssetRowModule : DataModuleBase
{
	/// <summary>
	/// Resources names carry no extension, as Resources.Load expects. The two net names get .txt
	/// appended and are read from the asset bundle folder on disk.
	/// </summary>
	public const string AssetRowLanguagePic_FileName = "AssetRowLanguagePicResources";

    public const string AssetRowResourcesNative_FileName = "AssetRowResourcesNative";
    public const string AssetRowResources_FileName = "AssetRowResources";

    public const string AssetRowNetNative_FileName = "AssetRowNetNative";
    public const string AssetRowNet_FileName = "AssetRowNet";
	
	/// <summary>
	/// None marks an ID found in no table, and the lookup then returns an empty string.
	/// </summary>
	public enum eAssetType
	{
		None							= 0,
		ResourcesLoad					= 1,
		AssetBundle						= 2,
	}

    /// <summary>
    /// 線上檔的檔名與path 搞成hash，方便存取
    /// key: assetID 這個網路素材在下載後的檔名(不含路徑)
    /// value: assetPath素材路徑
    /// </summary>
    private Hashtable m_AssetID_To_AssetRowResourcesNativePath = new Hashtable();
    /// <summary>
    /// 線上檔的檔名與path 搞成hash，方便存取
    /// key: assetID 這個網路素材在下載後的檔名(不含路徑)
    /// value: assetPath素材路徑
    /// </summary>
    private Hashtable m_AssetID_To_AssetRowNetNativePath = new Hashtable();

    /// <summary>
    /// key: assetID
    /// value: assetPath
    /// </summary>
    private Hashtable m_AssetID_To_AssetRowResourcesPath = new Hashtable();
    /// <summary>
    /// key: assetID
    /// value: assetPath
    /// </summary>
    private Hashtable m_AssetID_To_AssetRowNetPath = new Hashtable();
    /// <summary>
    /// key: assetID
    /// value: assetPath
    /// </summary>
    private Hashtable m_AssetID_To_AssetRowLanguagePicResourcesPath = new Hashtable();

	/// <summary>
	/// 先清空所有的AssetRow資訊
	/// </summary>
	private void ClearAllAssetRow()
	{
		// Fresh instances replace the tables, so Start drops any rows held before it ran.
		this.m_AssetID_To_AssetRowResourcesNativePath 		= new Hashtable();
		this.m_AssetID_To_AssetRowNetNativePath 			= new Hashtable();
        this.m_AssetID_To_AssetRowResourcesPath = new Hashtable();
		this.m_AssetID_To_AssetRowNetPath = new Hashtable();
		this.m_AssetID_To_AssetRowLanguagePicResourcesPath	= new Hashtable();
	}

    private IEnumerator Start()
    {
        this.ClearAllAssetRow();

        Stopwatch _timeStopwatch = new Stopwatch();
        _timeStopwatch.Start();

        // Native檔
        this.ReadAssetRowNetNativeTXT(ref this.m_AssetID_To_AssetRowNetNativePath);
        this.ReadAssetRowResourcesNativeTXT(ref this.m_AssetID_To_AssetRowResourcesNativePath);
		this.ReadAssetRowLanguagePicResourcesTXT(ref this.m_AssetID_To_AssetRowLanguagePicResourcesPath);

        _timeStopwatch.Stop();
        Debug.LogFormat("載入AssetRowNative資訊，耗時{0}ms, AssetRowResourcesNative.txt資源筆數{1} , AssetRowNetNative.txt資源筆數{2}", _timeStopwatch.ElapsedMilliseconds, this.m_AssetID_To_AssetRowResourcesNativePath.Count, this.m_AssetID_To_AssetRowNetNativePath.Count);

        if ( this.InitComplete_OutCallBack != null )
        {
            this.InitComplete_OutCallBack();
        }

        // All loading runs before this single yield, so the callback above fires during the
        // coroutine's first step.
        yield return null;
    }

    /// <summary>
    /// Nothing runs until the returned enumerator is stepped, for example by StartCoroutine. Rows
    /// are added without clearing first, so a second call keeps the rows already held and logs each
    /// repeated ID as a duplicate.
    /// </summary>
    public IEnumerator StartLoadAssetRow_AfterSoftUpdate( Action iInitComplete_OutCallBack )
    {
        Stopwatch _timeStopwatch = new Stopwatch();
        _timeStopwatch.Start();

        // 非Native檔
        this.ReadAssetRowNetTXT( ref this.m_AssetID_To_AssetRowNetPath );
        this.ReadAssetRowResourcesTXT( ref this.m_AssetID_To_AssetRowResourcesPath );

        _timeStopwatch.Stop();
        Debug.LogFormat( "載入AssetRow資訊，耗時{0}ms, AssetRowResources資源筆數{1} , AssetRowNet資源筆數{2}", _timeStopwatch.ElapsedMilliseconds, this.m_AssetID_To_AssetRowResourcesPath.Count, this.m_AssetID_To_AssetRowNetPath.Count );

        if ( iInitComplete_OutCallBack != null )
        {
            iInitComplete_OutCallBack();
        }

        yield return null;
    }


    //------------------------------------------------------------------

    private void ReadAssetRowNetNativeTXT( ref Hashtable iAssetID_Hash )
	{
		//--- 基本路徑
        string _baseFullPath = Utility.TeldatiaBundle.AssetBundle_FullPath;

		//--- native的檔
		string _nativeName = AssetRowNetNative_FileName + ".txt";
		string _nativeText_FullPath = Path.Combine( _baseFullPath, _nativeName ).Replace( "\\", "/" );
		string _fileRawString;

		// A missing file is not an error: the table stays empty and lookups fall back to the other
		// tables.
		if (!File.Exists(_nativeText_FullPath))
		{
			return;
		}

		_fileRawString = File.ReadAllText( _nativeText_FullPath );
		this.TextToAssetIDHash(_fileRawString, ref iAssetID_Hash);
	}

	private void ReadAssetRowNetTXT( ref Hashtable iAssetID_Hash )
	{
		//--- 基本路徑
        string _baseFullPath = Utility.TeldatiaBundle.AssetBundle_FullPath;

		string _nativeName = AssetRowNet_FileName + ".txt";
        string _nativeText_FullPath = Path.Combine( _baseFullPath, _nativeName ).Replace( "\\", "/" );

		if (!File.Exists(_nativeText_FullPath))
		{
			return;
		}

        string _fileRawString = File.ReadAllText( _nativeText_FullPath );
		this.TextToAssetIDHash(_fileRawString, ref iAssetID_Hash);
	}

	/// <summary>
	/// Each row becomes one entry keyed by the ID exactly as written in the text. Because lookups
	/// lowercase the requested ID, only rows with lowercase IDs can be matched; for example, a
	/// stored Icon_01 is never found, since the request becomes icon_01.
	/// </summary>
	private void TextToAssetIDHash( string iText, ref Hashtable iAssetID_Hash, bool iIsLog = true)
	{
		List<string> _lines = SettingsTextParser.ParseToLines( iText );

		// 從1開始，因第0行是標頭
		for ( int i = 1; i < _lines.Count; i++ )
		{
			AssetRowData _tempData = new AssetRowData();
			_tempData.SetValueTypeField( _lines[i] );

			// ContainsKey also sees keys whose stored value is null. This check stops Add from
			// throwing on a repeated ID: the first row wins and later repeats are skipped.
			if ( iAssetID_Hash.ContainsKey( _tempData.assetID ) )
			{
                if ( iIsLog )
                {
				    Debug.LogError( "素材檔名重複，檔名：" + _tempData.assetID);
                }				
				continue;
			}

			iAssetID_Hash.Add( _tempData.assetID, _tempData.assetPath );
		}
	}

    private void ReadAssetRowResourcesNativeTXT( ref Hashtable iAssetID_Hash )
    {
        //--- asset row txt file
        TextAsset _textAsset = Resources.Load( AssetRowResourcesNative_FileName ) as TextAsset;
        // The text asset must exist in Resources. If Load finds none, the cast yields null and
        // reading text throws.
        string _text = _textAsset.text;
        this.TextToAssetIDHash( _text, ref iAssetID_Hash );
    }

	private void ReadAssetRowLanguagePicResourcesTXT( ref Hashtable iAssetID_Hash )
	{
		//--- asset row txt file
		TextAsset _textAsset = Resources.Load( AssetRowLanguagePic_FileName ) as TextAsset;
		string _text = _textAsset.text;
		// Repeated IDs in the language table are skipped without any log.
		this.TextToAssetIDHash( _text, ref iAssetID_Hash, false );
	}

    private void ReadAssetRowResourcesTXT( ref Hashtable iAssetID_Hash )
    {
        //--- asset row txt file
        TextAsset _textAsset = Resources.Load( AssetRowResources_FileName ) as TextAsset;
        string _text = _textAsset.text;
        this.TextToAssetIDHash( _text, ref iAssetID_Hash );
    }
    
	public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    //================================================


    /// <summary>
    /// 由素材ID，回傳該素材的資料夾路徑，或assetbundle
	/// 若傳入 -1 的值，代表是填入空值用的數值
    /// </summary>
    public string AssetID_To_ResourcesDirectoryPath_OrAssetBundleName( string iAssetID, out eAssetType iAssetType, bool iMute = false )
    {
        iAssetID = iAssetID.ToLower();
        
        bool _isFindIn_ResourcesHash;
        string _existName_InResources = this.GetResourcesDirectoryPath( iAssetID, out _isFindIn_ResourcesHash);

        //由AssetBundle中搜尋
		string _existName_InAssetBundle = this.GetAssetBundleName( iAssetID );

		// A bundle name wins even when the ID is also in a Resources table, so for an ID present
		// in both the result is the bundle name with type AssetBundle.
		if ( !string.IsNullOrEmpty( _existName_InAssetBundle ) )
		{
			iAssetType = eAssetType.AssetBundle;
			return _existName_InAssetBundle;
		}
		else if ( _isFindIn_ResourcesHash )
		{
			iAssetType = eAssetType.ResourcesLoad;
			return _existName_InResources;
		}
        else
        {
			// 只有非-1才是問題，-1是自定義的"不知道啥東西"
            if ( !iMute && iAssetID != "-1" )
            {
                Debug.LogError("資源id不存在，資源id = " + iAssetID);
            }
			iAssetType = eAssetType.None;
			return string.Empty;
        }

    }

	/// <summary>
	/// 在兩種資料夾遍歷了路徑hash中搜尋
	/// </summary>
	private string GetResourcesDirectoryPath(string iAssetID, out bool out_result)
	{
        // The Hashtable indexer returns null for a missing key. The first three branches therefore
        // return the non-native path whenever it exists and the native path only otherwise; for
        // example, an ID found only in the native table returns that native path with out_result
        // true.
        if ( m_AssetID_To_AssetRowResourcesPath[iAssetID] != null &&  
             m_AssetID_To_AssetRowResourcesNativePath[iAssetID] != null )
        {
            out_result = true;
            return (string)m_AssetID_To_AssetRowResourcesPath[iAssetID];
        }
		else if ( m_AssetID_To_AssetRowResourcesPath[iAssetID] != null &&
			      m_AssetID_To_AssetRowResourcesNativePath[iAssetID] == null )
        {
			out_result = true;
			return (string)m_AssetID_To_AssetRowResourcesPath[iAssetID];
        }
        else if ( m_AssetID_To_AssetRowResourcesPath[iAssetID] == null &&
			      m_AssetID_To_AssetRowResourcesNativePath[iAssetID] != null )
        {
			out_result = true;
			return (string)m_AssetID_To_AssetRowResourcesNativePath[iAssetID];
        }
        else
        {
            // The caller tests out_result, not the string, to decide whether a Resources entry
            // exists.
            out_result = false;
			return string.Empty;
        }
    }

	public string Get_AssetID_To_LanguagePath( string iAssetID, out bool out_result )
	{
		iAssetID = iAssetID.ToLower();

		if ( this.m_AssetID_To_AssetRowLanguagePicResourcesPath[iAssetID] == null )
		{
			out_result = false;
			return string.Empty;
		}
		else
		{
			out_result = true;
			return this.m_AssetID_To_AssetRowLanguagePicResourcesPath[iAssetID] as string;
		}
	}

	/// <summary>
	/// Expects an already lowercased ID, and both public callers lower it first. The priority
	/// matches the Resources lookup: the net table wins over the net native table, and an empty
	/// result means no bundle.
	/// </summary>
	private string GetAssetBundleName(string iAssetID)
    {
        if ( this.m_AssetID_To_AssetRowNetPath[iAssetID] != null && 
             this.m_AssetID_To_AssetRowNetNativePath[iAssetID] != null )
        {
            return (string)this.m_AssetID_To_AssetRowNetPath[iAssetID];
        }
        else if ( this.m_AssetID_To_AssetRowNetPath[iAssetID] != null && 
            this.m_AssetID_To_AssetRowNetNativePath[iAssetID] == null )
        {
            return (string)this.m_AssetID_To_AssetRowNetPath[iAssetID];
        }
        else if ( this.m_AssetID_To_AssetRowNetPath[iAssetID] == null && 
            this.m_AssetID_To_AssetRowNetNativePath[iAssetID] != null )
        {
            return (string)this.m_AssetID_To_AssetRowNetNativePath[iAssetID];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 是否為場景的assetbundle
    /// </summary>
    public bool isAssetBundleScene(string iAssetID)
    {
        iAssetID = iAssetID.ToLower();
        string _assetBundleName = this.GetAssetBundleName(iAssetID);
        // Returns true for any ID with an entry in either net table; the bundle itself is not
        // inspected here.
        if ( _assetBundleName == string.Empty )
        {
            return false;
        }
        return true;
    }
}
