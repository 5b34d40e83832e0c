/*
 * Creates the TordaRixUpdates instance with appId in Start, then rebuilds a single column of
 * buttons, fields and labels on every OnGUI pass. "Update Node" runs a coroutine that starts a
 * node update and waits on IsWorking. "Load Asset" uses the extension of the typed path to choose
 * a typed callback for LoadAsset. nodeId and nodeType are passed to both calls, and each handler
 * appends its results to debugMsg, which is drawn on the right half of the screen.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Test screen: runs node updates, shows progress, and loads downloaded files by extension.
/// </summary>
public class SoftUpdatesGUI : MonoBehaviour
{
    /// <summary>
    /// Holds the most recent object instantiated from a bundle, so the next GameObject bundle can
    /// destroy it first.
    /// </summary>
    private GameObject go;
    private AudioSource audioSource;

    public string appId = "com.teldatia.zengshen.zhtw";
    /// <summary>
    /// Editable in the Inspector and also through the second text area each frame; the current
    /// value goes to both UpdateNode and LoadAsset.
    /// </summary>
    public string nodeId = "77";
    /// <summary>
    /// No control here changes this, so every call uses Regist.
    /// </summary>
    private NodeType nodeType = NodeType.Regist;
    /// <summary>
    /// Relative path typed into the first text area; an empty value blocks Load Asset.
    /// </summary>
    private string fileSubPath = string.Empty;
    /// <summary>
    /// Handlers only append to this text; only the Clear text button empties it.
    /// </summary>
    private string debugMsg = string.Empty;

    private float btnWidth;
    private float btnHeight;
    private float heightPlus;
    private Rect rectDebugText;

    void Start()
    {
        // TeldatiaThread is initialised before anything that starts coroutines through it.
        TeldatiaThread.InitTeldatiaThread();
        Init();

        // The button column takes half the screen width; the debug text fills the right half.
        btnWidth = Screen.width * 0.5f;
        btnHeight = Screen.height * 0.1f;
        heightPlus = btnHeight + 5f;

        // For an 800-pixel-wide screen, btnWidth is 400, so the text area starts at x 415 and is
        // 385 wide.
        rectDebugText = new Rect(btnWidth + 15f, 0f, Screen.width - (btnWidth + 15f), Screen.height);
    }

    private void Init()
    {
        // This has to run before OnGUI, because OnGUI reads TordaRixUpdates.Instance on every
        // pass.
        TordaRixUpdates.CreateInstance(appId);
    }

    void OnGUI()
    {
        GUI.Label(rectDebugText, debugMsg);

        float posY = 5f;
        float posX = 5f;

        if (GUI.Button(new Rect(posX, posY, btnWidth, btnHeight), "Update Node"))
        {
            // Each click starts another coroutine; nothing here stops a second click while one is
            // still running.
            StartCoroutine(UpdateNodeWithProgress());
        }

        // posY grows by one row per control, so the order of the calls below fixes the layout.
        fileSubPath = GUI.TextArea(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), fileSubPath);
        nodeId = GUI.TextArea(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), nodeId);

        // Read again on every pass, so the labels follow values that the download steps change
        // between frames.
        ProgressData progressInfo = TordaRixUpdates.Instance.ProgressInfo;
        // Progress rows appear only once a download has set TotalCount.
        if (progressInfo != null && progressInfo.TotalCount > 0)
        {

            // "{0:#,0.00##}" shows two to four decimals, so 0.5 prints as "0.50"; "{0:#,#,#
            // bytes}" groups digits, so 1234567 prints as "1,234,567 bytes".
            GUI.Label(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), progressInfo.FileName + ": " + string.Format("{0:#,0.00##}", progressInfo.FileProgress) + " (" + string.Format("{0:#,#,# bytes}", progressInfo.FileCurrentSize) + "/" + string.Format("{0:#,#,# bytes}", progressInfo.FileSize) + ")");
            // Speed is divided by 1000 to show kb/s.
            GUI.Label(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), "This Time Whole (" + progressInfo.CurrentCount + "/" + progressInfo.TotalCount + "): " + string.Format("{0:#,0.00##}", progressInfo.Progress) + "(" + string.Format("{0:#,#,# bytes}", progressInfo.CurrentSize) + "/" + string.Format("{0:#,#,# bytes}", progressInfo.TotalSize) + ") " + (int)(progressInfo.Speed / 1000) + " kb/s");
            GUI.Label(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), "Node Whole (" + progressInfo.NodeCurrentCount + "/" + progressInfo.NodeTotalCount + "): " + string.Format("{0:#,0.00##}", progressInfo.NodeProgress) + "(" + string.Format("{0:#,#,# bytes}", progressInfo.NodeCurrentSize) + "/" + string.Format("{0:#,#,# bytes}", progressInfo.NodeTotalSize) + ") ");
        }
        if (GUI.Button(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), "Load Asset"))
        {
            if (fileSubPath == string.Empty)
            {
                debugMsg += "Please enter path in left text field.\n";
                // Returning here also skips drawing the Clear text, Clear Prefs and Exit buttons
                // for this pass.
                return;
            }

            System.Action<AssetBundle> getAssetBundle = LoadAssetBundle;
            System.Action<byte[]> getBytes = LoadBytes;
            System.Action<string> getText = LoadText;
            System.Action<Texture> getTexture = LoadTexture;
            System.Action<AudioClip> getAudioClip = LoadAudioClip;

            // The extension picks the callback type. Unlisted extensions do nothing.
            switch (Path.GetExtension(fileSubPath).ToLower())
            {
                case ".assetbundle":
                    TordaRixUpdates.Instance.LoadAsset(fileSubPath, getAssetBundle, nodeId, nodeType);
                    break;
                case ".bytes":
                    TordaRixUpdates.Instance.LoadAsset(fileSubPath, getBytes, nodeId, nodeType);
                    break;
                case ".txt":
                case ".csv":
                    TordaRixUpdates.Instance.LoadAsset(fileSubPath, getText, nodeId, nodeType);
                    break;
                case ".png":
                case ".jpg":
                    TordaRixUpdates.Instance.LoadAsset(fileSubPath, getTexture, nodeId, nodeType);
                    break;
                case ".mp3":
                case ".wmv":
                    TordaRixUpdates.Instance.LoadAsset(fileSubPath, getAudioClip, nodeId, nodeType);
                    break;
            }
        }

        if (GUI.Button(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), "Clear text"))
        {
            debugMsg = string.Empty;
        }

        if (GUI.Button(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), "Clear Prefs"))
        {
            // Clears every stored PlayerPrefs key for the application, not only keys set by this
            // screen.
            PlayerPrefs.DeleteAll();
        }

        if (GUI.Button(new Rect(posX, posY += heightPlus, btnWidth, btnHeight), "Exit"))
        {
            Application.Quit();
        }
    }

    private void UpdateNode()
    {
        // Receives the success flag; the message is appended without a newline, so consecutive
        // results run together.
        System.Action<bool> onCompelete = (bool iIsSuccess) =>
        {
            if (iIsSuccess)
            {
                debugMsg += "SoftUpdates is success.";
            }
            else
            {
                debugMsg += "SoftUpdates is fail.";
            }
        };
        // Retries 3 times, with a 30-second stall interval.
        TordaRixUpdates.Instance.UpdateNode(nodeId, nodeType, onCompelete, 3, 30f);
    }

    /// <summary>
    /// Polls IsWorking once per frame, then reports the result.
    /// </summary>
    private IEnumerator UpdateNodeWithProgress()
    {
        // This overload takes no callback, so the outcome is read from IsSuccess after IsWorking
        // turns false.
        TordaRixUpdates.Instance.UpdateNode(nodeId, nodeType, 3, 30f);
        // Fetched once before the loop; the loop keeps using this reference.
        ProgressData progressInfo = TordaRixUpdates.Instance.ProgressInfo;
        while (TordaRixUpdates.Instance.IsWorking)
        {
            if (progressInfo.TotalCount > 0)
            {
            }
            // Yielding null resumes the coroutine on the next frame, so IsWorking is checked once
            // per frame.
            yield return null;
        }
        if (TordaRixUpdates.Instance.IsSuccess)
        {
            debugMsg += "SoftUpdates is success.";
        }
        else
        {
            debugMsg += "SoftUpdates is fail.";
        }
    }

    private void LoadText(string iText)
    {
        debugMsg += iText + "\n";
    }

    private void LoadTexture(Texture iTexture)
    {
    }

    private void LoadAudioClip(AudioClip iAudioClip)
    {
        if (iAudioClip != null)
        {
            // Needs an AudioSource on this GameObject; without one, GetComponent returns null and
            // PlayOneShot throws.
            audioSource = gameObject.GetComponent<AudioSource>();
            audioSource.PlayOneShot(iAudioClip);
        }
    }

    private void LoadAssetBundle(AssetBundle iAssetBundle)
    {
        if (iAssetBundle != null)
        {
            // mainAsset is checked against each exact type; subclasses do not match.
            Object mainAsset = iAssetBundle.mainAsset;

            if (mainAsset.GetType().Equals(typeof(AudioClip)))
            {
                audioSource = gameObject.GetComponent<AudioSource>();
                audioSource.PlayOneShot(mainAsset as AudioClip);
            }
            if (mainAsset.GetType().Equals(typeof(Texture2D)))
            {
            }
            if (mainAsset.GetType().Equals(typeof(GameObject)))
            {
                if (go != null)
                {
                    // Only one instantiated object is kept at a time.
                    DestroyObject(go);
                }
                // The instantiated copy stays in the scene after the bundle is unloaded below.
                go = Instantiate(mainAsset) as GameObject;
            }
            if (mainAsset.GetType().Equals(typeof(TextAsset)))
            {
                TextAsset txtAsset = mainAsset as TextAsset;
                oldDebug.Log(txtAsset.text);
            }
            // Unload(false) frees the bundle but keeps the objects already loaded from it.
            iAssetBundle.Unload(false);
        }
    }

    private void LoadBytes(byte[] iBytes)
    {
        if (iBytes != null)
        {
            // The reader works on an in-memory copy, so the bytes must fit in memory.
            MemoryStream memoryStream = new MemoryStream(iBytes);
            BinaryReader br = new BinaryReader(memoryStream);
            // The bytes must be a string, then an Int32, then a byte, in BinaryWriter format.
            debugMsg += br.ReadString() + "\n";
            debugMsg += br.ReadInt32() + "\n";
            debugMsg += br.ReadByte() + "\n";

            memoryStream.Dispose();
            br.Close();
        }
    }
}
