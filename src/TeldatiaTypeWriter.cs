/*
 * Reveals a Text component's string a few characters at a time. A StartWriter overload resets the
 * state, stores the text and the pause between steps, and sets IsWorking. Update then advances
 * currentIndex once per pause, skipping markup that StoryTxtParse.ParseSymbol recognizes, and
 * plays an optional sound. At the end Complete either restarts from empty for looping text or
 * shows the full text and calls the finish callback. OnEnable can start this from the Text's
 * current content through the two serialized auto flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


[RequireComponent (typeof (Text))]
/// <summary>
/// 打字機文字特效元件
/// </summary>
public class TeldatiaTypeWriter : MonoBehaviour {

	struct ColorCode
	{
		public int insertIndex;

		public string Prefix;
		public string Suffix;
		public string Middle;
	}

	public delegate void TypeFinish();

	[SerializeField]
	private bool isAutoLoopWrite;

	[SerializeField]
	[Tooltip("是否自動打字不循環")]
	private bool isAutoWrite;

	[SerializeField]
	[Tooltip("使用自動打字時速度，每秒幾個字")]
	private int autoWriteSpeed = 5;


	public bool IsWorking { get; private set; }

	private TypeFinish typeFinish;
	private AudioClip m_clip_TypeTxt;

	private SoundModule m_soundModule;

	private float writePause;
	private float timer;

	private Text m_text;
	private string m_fullTxt;
	private int currentIndex;

	private List<string> strings;
	private List<ColorCode> colorCodes;

	private bool isLoop;

	#region 由 Unity 自行呼叫 Script 做設定


	void OnEnable()
	{
		// Loop mode wins when both flags are set; m_fullTxt is kept across enables unless empty,
		// so re-enabling replays the same text.
		if (isAutoLoopWrite) {
			if (m_text == null) {
				m_text = GetComponent<Text> ();
			}

			if (string.IsNullOrEmpty (m_fullTxt)) {
				m_fullTxt = m_text.text;
			}
			StartWriter (m_fullTxt, autoWriteSpeed, true);
		} else if(isAutoWrite) {
			if (m_text == null) {
				m_text = GetComponent<Text> ();
			}

			if (string.IsNullOrEmpty (m_fullTxt)) {
				m_fullTxt = m_text.text;
			}
			StartWriter (m_fullTxt, autoWriteSpeed);
		}

	}

	/// <summary>
	/// 使用這個方法設定環境，會比直接調整預設值省去很多error
	/// </summary>
	void Reset ()
	{
		// Unity also calls Reset in the editor; here it clears the shown text and all progress so
		// every StartWriter begins at index 0.
		if (!m_text) m_text = GetComponent<Text>();
		if (!m_soundModule) m_soundModule = Singleton<SoundModule>.Ins;

		typeFinish = null;
		m_clip_TypeTxt = null;

		m_text.text = m_fullTxt = string.Empty;
		currentIndex = 0;
		timer = 0;
		IsWorking = isLoop = false;
	}

	void Update ()
	{
        if (IsWorking) {

		// At most one step per Update even if several pauses have passed, so speed is capped by
		// the frame rate; e.g. 5 characters per second gives a 0.2 s pause.
		if (timer >= writePause) {
			// Repeats while ParseSymbol reports a symbol, letting it move currentIndex by ref past
			// consecutive ones before the text is cut.
			while (StoryTxtParse.ParseSymbol(m_fullTxt, ref currentIndex)) {
			}

			// Shows the characters before currentIndex, so the first step is empty; for "abc" the
			// steps show "", "a", "ab", then index 3 reaches the length and Complete shows "abc".
			m_text.text = m_fullTxt.Substring (0, currentIndex);

			timer = 0;
			currentIndex++;

			PlayOneShot ();

			if (currentIndex >= m_fullTxt.Length) {
				Complete ();
			}
		}

		timer += Time.deltaTime;

        }

	}

	/// <summary>
	/// 播放打字音效
	/// </summary>
	private void PlayOneShot ()
	{
		// Does nothing when there is no sound module or no clip, as with the overloads that pass
		// none.
		if (!m_soundModule || m_clip_TypeTxt == null) return;
		m_soundModule.PlaySE (m_clip_TypeTxt);
	}

	#endregion

	#region PublicFunc

	/// <summary>
	/// 開始打字程序
	/// </summary>
	/// <param name="fullText">即將顯示的完整文字</param>
	/// <param name="charsPerSecond">每秒顯示幾個字</param>
	/// <param name="isLoop">是否循環播放文字</param>
	public void StartWriter (string fullText, int charsPerSecond, bool isLoop = false)
	{
		StartWriter (fullText, charsPerSecond, (AudioClip)null, isLoop);
	}

	/// <summary>
	/// 開始打字程序（每個字播放音效）
	/// </summary>
	/// <param name="fullText">即將顯示的完整文字</param>
	/// <param name="charsPerSecond">每秒顯示幾個字</param>
	/// <param name="clip">打字音效</param>
	/// <param name="isLoop">是否循環播放文字</param>
	public void StartWriter (string fullText, int charsPerSecond, AudioClip clip, bool isLoop = false)
	{
		StartWriter (fullText, charsPerSecond, clip, null, isLoop);
	}

	/// <summary>
	/// 開始打字程序
	/// </summary>
	/// <param name="fullText">即將顯示的完整文字</param>
	/// <param name="charsPerSecond">每秒顯示幾個字</param>
	/// <param name="typeFinish">打字完成後呼叫函式</param>
	/// <param name="isLoop">是否循環播放文字</param>
	public void StartWriter (string fullText, int charsPerSecond, TypeFinish typeFinish, bool isLoop = false)
	{
		StartWriter (fullText, charsPerSecond, null, typeFinish, isLoop);
	}

	/// <summary>
	/// 開始打字程序
	/// </summary>
	/// <param name="fullText">即將顯示的完整文字</param>
	/// <param name="charsPerSecond">每秒顯示幾個字</param>
	/// <param name="clip">打字音效</param>
	/// <param name="typeFinish">打字完成後呼叫函式</param>
	/// <param name="isLoop">是否循環播放文字</param>
	public void StartWriter (string fullText, int charsPerSecond, AudioClip clip, TypeFinish typeFinish, bool isLoop = false)
	{
		Reset ();

		this.isLoop = isLoop;

		// Turns each literal backslash-n pair into a real newline; fullText must not be null.
		m_fullTxt = fullText.Replace ("\\n", "\n");
		// Speeds below 1 are raised to 1, so 0 or a negative value gives a 1 s pause, while 20
		// gives 0.05 s.
		writePause = 1f / Mathf.Max (1, charsPerSecond);

		m_clip_TypeTxt = clip;
		this.typeFinish = typeFinish;

		IsWorking = true;
	}

	/// <summary>
	/// 跳過打字特效無條件直接顯示全文
	/// </summary>
	public void Complete ()
	{
		// Looping text restarts from empty and keeps IsWorking set, so calling Complete here
		// neither shows the full text nor calls typeFinish.
		if (isLoop) {
			m_text.text = string.Empty;
			currentIndex = 0;
			timer = 0;
			return;
		}

		IsWorking = false;

		m_text.text = m_fullTxt;

		if (typeFinish != null) {
			typeFinish ();
		}
	}

	#endregion
}
