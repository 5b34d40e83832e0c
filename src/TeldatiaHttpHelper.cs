/*
 * Runs one HTTP or file request and holds its result. Callers queue form fields with POST, then
 * Send starts RunWWW through TeldatiaThread. RunWWW builds a GET or a form POST, polls each frame
 * until the request finishes or Dispose ends it, and then calls the optional callback. isDone
 * turns true at that point, and the text, bytes, texture, audio and bundle getters then read the
 * stored response. GET pulls a single name=value line out of the response text.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Wraps one WWW request run as a coroutine through TeldatiaThread. The result getters return empty
/// or null, after logging a warning, when there is no request or it failed.
/// </summary>
public class TeldatiaHttpHelper
{
    // Fields
    private string m_URL;
    private WWW m_WWW;
    /// <summary>
    /// Created on the first POST call and null until then.
    /// </summary>
    private Hashtable m_PostArgs;
    private bool m_IsDone;

    // Methods
    public TeldatiaHttpHelper(string iURL)
    {
        this.m_URL = iURL;
        this.m_WWW = null;
        this.m_IsDone = false;
    }

    public void POST(string iName, string iValue)
    {
        if (this.m_PostArgs == null)
        {
            this.m_PostArgs = new Hashtable();
        }
        // The first value given for a name is kept; later values for that name are ignored.
        if (!this.m_PostArgs.ContainsKey(iName))
        {
            this.m_PostArgs.Add(iName, iValue);
        }
    }

    /// <summary>
    /// Parses "name=value\n" from the response. For "a=12\n", equalIndex is 1 and the newline is at
    /// 4, so Substring(2, 2) returns "12", without the newline. Call only after a request exists.
    /// </summary>
    public string GET(string iPropertyName)
    {
        if (this.m_WWW.text != null)
        {
            // IndexOf finds the first match anywhere, so a name inside another name also matches.
            // For "ab=1\nb=2", asking for "b" finds "ab" and returns "1".
            int iPropertyNameIndex = this.m_WWW.text.IndexOf(iPropertyName);
            if (iPropertyNameIndex < 0)
            {
                return string.Empty;
            }

            int equalIndex = this.m_WWW.text.IndexOf("=", iPropertyNameIndex);
            if (equalIndex < 0)
            {
                return string.Empty;
            }

            int enterKeyIndex = this.m_WWW.text.IndexOf("\n", equalIndex);
            if (enterKeyIndex < 0)
            {
                return this.m_WWW.text.Substring(equalIndex + 1);
            }

            return this.m_WWW.text.Substring(equalIndex + 1, enterKeyIndex - equalIndex - 1);
        }
        return string.Empty;
    }

    public void Send(System.Action iResponse = null)
    {
        // Resetting the flag first lets the same helper be sent again after an earlier request.
        this.m_IsDone = false;

        if (iResponse == null)
        {
            TeldatiaThread.Start(this.RunWWW(null));
        }
        else
        {
            TeldatiaThread.Start(this.RunWWW(iResponse));
        }
    }

    private IEnumerator RunWWW(System.Action iResponse = null)
    {
        oldDebug.Log("m_URL:" + m_URL + " \n has POST :" + (this.m_PostArgs != null).ToString());

        if ((this.m_URL.Contains("file://") &&
            !System.IO.File.Exists(this.m_URL.Replace("file:///", string.Empty))))
        {
            // 如果是 file:// 的路徑，且檔案不存在的話
            this.m_IsDone = true;
            yield return null;

            if (iResponse != null)
            {
                iResponse();
            }
            Debug.Log("yield break");
            yield break;
        }

        if (this.m_PostArgs == null)
        {
            this.m_WWW = new WWW(this.m_URL);
        }
        else
        {
            // With fields queued, the request is built with the form from GetPostData, which makes
            // it a POST.
            this.m_WWW = new WWW(this.m_URL, this.GetPostData());
        }

        // Wait until the download is done
        while (!this.m_IsDone)
        {
            // Checked once per frame. Dispose can also end the loop by setting m_IsDone, and the
            // callback still runs afterward.
            if (this.m_WWW != null)
            {
                if (this.m_WWW.isDone)
                {
                    this.m_IsDone = true;
                }
            }
            yield return null;
        }

        if (iResponse != null)
        {
            iResponse();
        }

        yield break;
    }

    private WWWForm GetPostData()
    {
        WWWForm iWWWForm = new WWWForm();

        foreach (DictionaryEntry iTmp in this.m_PostArgs)
        {
            iWWWForm.AddField(iTmp.Key.ToString(), iTmp.Value.ToString());
        }
        return iWWWForm;
    }

    public string GetPostString()
    {
        // Builds a query such as "?a=1&b=2". The pair order follows the Hashtable, which keeps no
        // insertion order. The table is null until POST has been called, so call POST first.
        string iPostString = "?";
        foreach (DictionaryEntry iTmp in this.m_PostArgs)
        {
            oldDebug.Log(iTmp.Key.ToString() + " , " + (iTmp.Key == null).ToString() + " , " + (iTmp.Value == null).ToString());
            iPostString += iTmp.Key.ToString() + "=" + iTmp.Value.ToString() + "&";
        }

        // 刪除最後的 & 符號
        if (iPostString.EndsWith("&"))
        {
            // Drops the '&' left after the last pair.
            iPostString = iPostString.Substring(0, iPostString.Length - 1);
        }
        return iPostString;
    }

    public void Dispose()
    {
        oldDebug.LogWarning("Dispose");
        this.m_WWW.Dispose();
        this.m_WWW = null;
        // Marking done ends RunWWW's wait loop, which then fires the callback.
        this.m_IsDone = true;
    }

    // Properties
    public bool isDone
    {
        get { return this.m_IsDone; }
    }

    public string text
    {
        get
        {
            if (this.m_WWW != null)
            {
                if (this.m_WWW.error != null)
                {
                    oldDebug.LogWarning(this.m_WWW.error);
                    return string.Empty;
                }
                return this.m_WWW.text;
            }
            oldDebug.LogWarning("www.text = WWW is null.");
            return string.Empty;
        }
    }

    public Texture texture
    {
        get
        {
            if (this.m_WWW != null)
            {
                if (this.m_WWW.error != null)
                {
                    oldDebug.LogWarning(this.m_WWW.error);
                    return null;
                }
                return this.m_WWW.textureNonReadable;
            }
            oldDebug.LogWarning("www.texture = WWW is null.");
            return null;
        }
    }

    public byte[] bytes
    {
        get
        {
            if (this.m_WWW != null)
            {
                if (this.m_WWW.error != null)
                {
                    oldDebug.LogWarning(this.m_WWW.error);
                    return null;
                }
                return this.m_WWW.bytes;
            }
            oldDebug.LogWarning("www.bytes = WWW is null.");
            return null;
        }
    }

    public AudioClip audioClip
    {
        get
        {
            if (this.m_WWW != null)
            {
                if (this.m_WWW.error != null)
                {
                    oldDebug.LogWarning(this.m_WWW.error);
                    return null;
                }
                return this.m_WWW.GetAudioClip();
            }
            oldDebug.LogWarning("www.audio = WWW is null.");
            return null;
        }
    }

    public AssetBundle assetBundle
    {
        get
        {
            if (this.m_WWW != null)
            {
                if (this.m_WWW.error != null)
                {
                    oldDebug.LogWarning(this.m_WWW.error);
                    return null;
                }
                return this.m_WWW.assetBundle;
            }
            oldDebug.LogWarning("www.assetBundle = WWW is null.");
            return null;
        }
    }

    public float progress
    {
        get
        {
            // Reports 0 until Send has created a request.
            if (this.m_WWW == null)
                return 0;

            return this.m_WWW.progress;
        }
    }
}
