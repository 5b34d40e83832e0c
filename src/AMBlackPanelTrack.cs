/*
 * Drives a black-panel overlay on a timeline: updateCache turns the sorted keys into one action
 * per key, and previewFrame applies whichever action covers a frame. SetTrackObj must run first,
 * since it locates the child panels and Text components that preview toggles and writes into.
 * Fades are shown by setting the darkness image alpha through SetColor.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[System.Serializable]
public class AMBlackPanelTrack : AMTrack {
	#region Inspector Variables
	[SerializeField]
	private Text m_text_OnBlackPanel;

	public Image m_blackPaneImage;

	public GameObject m_filmEffect;
	public GameObject m_fullScreenDarkness;
	public Text m_text_FilmEffect;
	public Text m_text_Darkness;
	#endregion

	#region Public Variables
	public string[] FontSize = new string[] { "X1", "X2" };
	#endregion

	#region Mutator/Accessor Functions
	public Text BlackPanelText{
		get {
			return m_text_OnBlackPanel;
		}
	}
	#endregion

	#region Initialization
	public override string getTrackType() {
		return "BlackPanel";
	}

	/// <summary>
	/// Looks up children by fixed names; if one is missing, Find yields null and the next member
	/// access throws. The film-effect text is the first target of BlackPanelText.
	/// </summary>
	public override void SetTrackObj( ObjectForJson iObjforJson ){
		GameObject lGObj = iObjforJson.obj as GameObject;
		m_filmEffect = lGObj.transform.Find( "FilmEffectPanel" ).gameObject;
		m_fullScreenDarkness = lGObj.transform.Find( "FullScreenDarkness" ).gameObject;
		m_text_FilmEffect = m_filmEffect.transform.Find( "FilmEffect_Text" ).GetComponent<Text>();
		m_text_Darkness = m_fullScreenDarkness.transform.Find( "Darkness_Text" ).GetComponent<Text>();
		m_blackPaneImage = m_fullScreenDarkness.transform.Find( "Panel_fullScreen" ).GetComponent<Image>();
		m_text_OnBlackPanel = m_text_FilmEffect;
		base.SetTrackObj( iObjforJson );
	}
	#endregion

	#region KF
	/// <summary>
	/// Ignores a frame that already has a key; otherwise snapshots the current text's content,
	/// style, color and alignment with font-size index 0, then rebuilds the cache.
	/// </summary>
	public void addKey( int _frame ) {
		foreach ( AMBlackPanelKey key in this.keys ) {
			if ( key.frame == _frame ) return;
		}
		AMBlackPanelKey _k = (AMBlackPanelKey)ScriptableObject.CreateInstance( "AMBlackPanelKey" );
		_k.frame = _frame;
		_k.fontSize = 0;
		_k.content = this.BlackPanelText.text;
		_k.style = this.BlackPanelText.fontStyle;
        _k.color = this.BlackPanelText.color;
        _k.anchor = BlackPanelText.alignment;
        keys.Add( _k );
		updateCache();
	}
	#endregion

	#region Cache
	public override void updateCache() {
		sortKeys();
		destroyCache();
		cache = new List<AMAction>();
		for ( int i = 0; i < this.keys.Count; i++ ) {
			AMBlackPanelAction _a = (AMBlackPanelAction)ScriptableObject.CreateInstance( "AMBlackPanelAction" );
			AMBlackPanelKey _k = keys[ i ] as AMBlackPanelKey;
			_a.startFrame = _k.frame;
			// Each action ends one frame before the next key, and the last ends on its own frame:
			// keys at 10 and 30 give ranges 10–29 and 30–30.
			if ( keys.Count > i + 1 ) {
				_a.endFrame = this.keys[ i + 1 ].frame - 1;
			} else {
				_a.endFrame = _k.frame;
			}
			_a.fontSize = _k.fontSize;
			_a.content = _k.content;
			_a.style = _k.style;
            _a.color = _k.color;
            _a.anchor = _k.anchor;
			_a.obj = this.objforJson.obj as GameObject;
			_a.IsFullScreenDark = _k.IsFullScreenDark;
			// Fade direction alternates: a first fading key fades out, and a later one fades in
			// when the previous action faded out or was fully dark. This reads cache[i - 1], which
			// the loop has already built.
			if ( _k.IsFade ) {
				if ( i > 0 ) {
					AMBlackPanelAction lLastAction = cache[ i - 1 ] as AMBlackPanelAction;
					if ( lLastAction.IsFadeOut || lLastAction.IsFullScreenDark )
						_a.FadeIn();
					else
						_a.FadeOut();
				} else {
					_a.FadeOut();
				}
			} else {
				_a.NoneFade();
			}
			cache.Add( _a );
		}
		base.updateCache();
	}
	#endregion

	#region Preview
	public override void previewFrame( float frame, AMTrack extraTrack = null ) {
		if ( this.BlackPanelText == null ) {
            return;
		}
		foreach ( AMBlackPanelAction _a in this.cache ) {
    		if ( frame < _a.startFrame || frame > _a.endFrame ) continue;

			// Full-screen dark actions write into the darkness text and others into the
			// film-effect text; the darkness text is hidden during either fade.
			m_text_OnBlackPanel = _a.IsFullScreenDark ? m_text_Darkness : m_text_FilmEffect;
			m_filmEffect.SetActive( !_a.IsFullScreenDark );
			m_fullScreenDarkness.SetActive( _a.IsFullScreenDark || _a.IsFadeOut  || _a.IsFadeIn );
			m_text_Darkness.gameObject.SetActive(  !(_a.IsFadeOut || _a.IsFadeIn) );
			BlackPanelText.text = _a.content;
			// Index 0 gives 27 and index 1 gives 54.
			BlackPanelText.fontSize = ( _a.fontSize + 1 ) * 27;
			BlackPanelText.alignment = _a.anchor;
            BlackPanelText.fontStyle = _a.style;
            BlackPanelText.color = _a.color;
			BlackPanelText.gameObject.SetActive( false );
			BlackPanelText.gameObject.SetActive( true );
			// Mathf.Lerp clamps its parameter, so alpha stays within 0 to 1: it rises while
			// IsFadeOut and falls while IsFadeIn.
			if ( _a.IsFadeOut ) {
				float _normalizedTime = ( frame - (float)_a.startFrame ) / _a.getNumberOfFrames();
				float _alpha = Mathf.Lerp( 0f, 1f, _normalizedTime );
				SetColor( _alpha );
			} else if( _a.IsFadeIn ) {
				float _normalizedTime = ( frame - (float)_a.startFrame ) / _a.getNumberOfFrames();
				float _alpha = Mathf.Lerp( 1f, 0f, _normalizedTime );
				SetColor( _alpha );
			} else if( _a.IsFullScreenDark ) {
				SetColor( 1f );
			}
		}
	}
	/// <summary>
	/// Changes only the alpha of the Image on the darkness object's first child.
	/// </summary>
	private void SetColor( float iPercentage ){
		Image lImg = m_fullScreenDarkness.transform.GetChild(0).GetComponent<Image>();
		Color _c = lImg.color;
		_c.a = iPercentage;
		lImg.color = _c;
	}
	#endregion
	
	#region Save & Load
	public override JSONInit getJSONInit() {
		// A track with no object or no keys produces no init entry.
		if ( this.objforJson.obj == null || keys.Count <= 0 ){
			return null;
		}
		JSONInit init = new JSONInit();
		init.type = "BlackPanel";
		init.Asset = this.objforJson.obj.name;
		return init;
	}
	#endregion
}
