/*
 * Runs the background and screen effects for each story line. OnInitialSetting loads every
 * distinct background named in the story's settings and places copies under each child of the
 * background root. It reports back to Story_PerformUI once all of them are placed. For each line,
 * ShowScene switches to the cached background that line names. It then starts one coroutine per
 * comma-separated sceneEffect number. A shared counter reaches zero when the last effect finishes,
 * and only then is the scene step reported as ended through ToState_SceneEnd.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class StorySceneManager : SubUIBase
{
    #region 參考物件

    private Story_PerformUI m_story_PerformUI;

    private Dictionary<string,Texture> bgTextures;

    #endregion

    #region 一般欄位

    private Image m_img_Backgroud;
    private Animator m_sceneAnimator;
    [SerializeField] private GameObject whiteLight;
    [SerializeField] private GameObject changeEffect;
    [SerializeField] private RuntimeAnimatorController moveAnim;
    [SerializeField] private RuntimeAnimatorController shakeAnim;

    private const string MOVE_ANIM_NAME = "StorySceneGo";
    private const string SHAKE_ANIM_NAME = "Shake";

    [SerializeField] private GameObject flareAnim;

    /// <summary>
    /// These are fixed waits, not lengths read from the clips. Each one decides when its effect
    /// calls AnimEnd.
    /// </summary>
    private const float MOVE_ANIM_LENGTH = 4f;
    private const float FLARE_ANIM_LENGTH = 1.35f;
    private const float SHAKE_ANIM_LENGTH = 1f;
    private const float DARKEN_ANIM_LENGTH = 1f;
    private const float SPEED_LINE_ANIM_LENGTH = 0f;
    private const float WHITE_LIGHT_ANIM_LENGTH = 1.5f;
    private const float CHANGE_EFFECT_ANIM_LENGTH = 1.32f;
    /// <summary>
    /// Effects of the current line that have not finished yet. It is set in PlayAnim and
    /// decremented once per effect in AnimEnd.
    /// </summary>
    private int m_count_NeedPlayEffect;

    /// <summary>
    /// About 35% of full brightness on each channel. It multiplies the background image's colour.
    /// </summary>
    private Color darkenColor = new Color32(90, 90, 90, 255);
    private Material sceneMat;
    #endregion

    #region 一般欄位_快取

    [SerializeField] private GameObject m_scene_background;
    /// <summary>
    /// Maps each background name to one object per child of m_scene_background. The first object is
    /// the loaded object itself and the rest are instantiated copies.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_dic_cache_Scenen;
    /// <summary>
    /// The background list currently on screen. Its objects are hidden when a new background is
    /// set.
    /// </summary>
    private List<GameObject> m_list_sceneGO;

    #endregion

    #region 一般欄位_這次劇本的設定

    private StoryData m_storySetting;

    #endregion

    #region 屬性

    private Story_PerformUI PerformUI {
        get {
            if (m_story_PerformUI == null) {
                // Set lazily, because the owning UI is only assigned after construction. It is
                // null if the owner is not a Story_PerformUI.
                m_story_PerformUI = m_underWhichMainUI as Story_PerformUI;
            }
            return m_story_PerformUI;
        }
    }

    #endregion

    #region 公開方法

    /// <summary>
    /// 初始化 Story Scene
    /// </summary>
    public void OnInitialSetting()
    {

        m_dic_cache_Scenen = new Dictionary<string, List<GameObject>>();

        m_sceneAnimator = GetComponent<Animator>();
        // 背景圖檔集合
        var list_bgName = PerformUI.List_StorySetting
                .Where(iSetting => !RPSUtility.Logic.IsFieldNull(iSetting.bg))
                      .Select(iSetting => iSetting.bg)
                      .Distinct();

        //快取至少有 3 種角度圖片數量
        int _totalCount = 3 * list_bgName.Count();
        // Example: two distinct names make _totalCount 6. Each load callback places one object per
        // child, and ReduceWaitSystem fires when the last placement brings the count to 0.
        foreach (string _bg in list_bgName)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_bg, iBg =>
            {
                foreach (Transform _transform in m_scene_background.transform)
                {
                    GameObject go;
                    if (!m_dic_cache_Scenen.ContainsKey(_bg))
                    {
                        go = iBg;
                        // The first child receives the loaded object itself, which starts the list
                        // for this name. Later children get copies.
                        m_dic_cache_Scenen.Add(_bg,new List<GameObject>(3){ iBg });
                    }else{
                        go = Instantiate(iBg);
                        m_dic_cache_Scenen[_bg].Add(go);
                    }

                    Utility.AddChild(go, _transform.gameObject, false);
                    // Objects are cached hidden. SetBg activates them when a line needs them.
                    go.SetActive(false);

                    //檢查否全部都生成完成了
                    if (--_totalCount == 0)
                    {
                        PerformUI.ReduceWaitSystem(this);
                    }

                }
            },false);
        }
    }

    /// <summary>
    /// 顯示Scene at StoryPerformUI - ShowS ceneState
    /// </summary>
    public void ShowScene()
    {
        Init();
        SetBg();
        PlayAnim();
    }

    #endregion

    #region 初始設定
    private void Init()
    {
        // Starts from zero for each line, so a count left over from the previous line does not
        // carry over.
        m_count_NeedPlayEffect = 0;
    }
    #endregion

    #region 場景設定

    private void SetBg()
    {
        //取得設定
        m_storySetting = PerformUI.CurrentStory;

        // A line with no bg keeps the current background.
        if (RPSUtility.Logic.IsFieldNull(m_storySetting.bg)) {
            return;
        }

        if (m_list_sceneGO != null) {
            foreach (var item in m_list_sceneGO) {
                item.SetActive(false);
            }
        }

        // Throws if the line's bg was not among the names cached in OnInitialSetting.
        m_list_sceneGO = m_dic_cache_Scenen[m_storySetting.bg];
        //開啟後設定
        m_list_sceneGO[0].SetActive(true);
        // Only the first object of the list is shown. Its Image is the target of the colour
        // effects Brighten, Darken, WhiteAlpha and BlackAlpha.
        m_img_Backgroud = m_list_sceneGO[0].GetComponent<Image>();

    }

    #endregion

    #region 場景演出設定

    private void PlayAnim()
    {
        // Empty entries are dropped, so an empty sceneEffect ends the step at once.
        string[] arrayStatus = m_storySetting.sceneEffect.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (arrayStatus.Length == 0)
        {
            End();
            return;
        }

        //記錄要撥的
        m_count_NeedPlayEffect = arrayStatus.Length;

        // 分割 storyData.sceneEffect 後逐一啟動場景演出的 coroutine
        foreach (string str in arrayStatus)
        {
            // An entry that is not numeric makes int.Parse throw. Numbers with no case throw
            // NotSupportedException.
            switch ((StoryEnum.eScene)int.Parse(str))
            {
                //保持不變
                case StoryEnum.eScene.Idle:
                    StartCoroutine(PlayIdle());
                    break;
                //移動
                case StoryEnum.eScene.Move:
                    StartCoroutine(PlayMove());
                    break;
                //閃光
                case StoryEnum.eScene.Flare:
                    StartCoroutine(PlayFlare());
                    break;
                //震動
                case StoryEnum.eScene.Shake:
                    StartCoroutine(PlayShake());
                    break;
                //畫面亮
                case StoryEnum.eScene.Brighten:
                    StartCoroutine(PlayBrighten());
                    break;
                //畫面暗
                case StoryEnum.eScene.Darken:
                    StartCoroutine(PlayDarken());
                    break;
                //白畫面
                case StoryEnum.eScene.WhiteAlpha:
                    StartCoroutine(PlayWhiteAlpha());
                    break;
                //黑畫面
                case StoryEnum.eScene.BlackAlpha:
                    StartCoroutine(PlayBlackAlpha());
                    break;
                //黑白閃光
                case StoryEnum.eScene.ChangeEffect:
                    StartCoroutine(PlayChangeEffect());
                    break;
                default:
                    throw new System.NotSupportedException("尚未定義 status 類型：" + str);
            }
        }
    }

    private IEnumerator PlayIdle()
    {
        AnimEnd();
        yield return null;
    }

    private IEnumerator PlayMove()
    {
        // The controller is swapped in just for the move and cleared afterwards.
        m_sceneAnimator.runtimeAnimatorController = moveAnim;
        m_sceneAnimator.Play(MOVE_ANIM_NAME);

        yield return new WaitForSeconds(MOVE_ANIM_LENGTH);
        m_sceneAnimator.runtimeAnimatorController = null;
        AnimEnd();
    }

    private IEnumerator PlayFlare()
    {
        flareAnim.SetActive(true);
        yield return new WaitForSeconds(FLARE_ANIM_LENGTH);
        flareAnim.SetActive(false);
        AnimEnd();
    }

    private IEnumerator PlayShake()
    {
        // Plays the state on whichever controller the Animator currently holds.
        m_sceneAnimator.Play(SHAKE_ANIM_NAME);
        yield return new WaitForSeconds(SHAKE_ANIM_LENGTH);
        AnimEnd();
    }
    private IEnumerator PlayBrighten()
    {
        // The tween and the wait use the same length, so AnimEnd runs as the tween completes.
        HOTween.To(m_img_Backgroud, WHITE_LIGHT_ANIM_LENGTH, new TweenParms()
                                                        .Prop("color", Color.white)
                                                        .Ease(Holoville.HOTween.EaseType.EaseInQuad));
        yield return new WaitForSeconds(WHITE_LIGHT_ANIM_LENGTH);
        AnimEnd();
    }

    private IEnumerator PlayDarken()
    {
        HOTween.To(m_img_Backgroud, DARKEN_ANIM_LENGTH, new TweenParms()
                                                        .Prop("color", darkenColor)
                                                        .Ease(Holoville.HOTween.EaseType.EaseInQuad));
        yield return new WaitForSeconds(DARKEN_ANIM_LENGTH);
        AnimEnd();
    }

    private IEnumerator PlayWhiteAlpha()
    {
        // The change is instant: white removes any tint, and black fully darkens the image.
        m_img_Backgroud.color = Color.white;
        //瞬間切換
        AnimEnd();
        yield return null;
    }

    private IEnumerator PlayBlackAlpha()
    {
        m_img_Backgroud.color = Color.black;
        //瞬間切換
        AnimEnd();
        yield return null;
    }

    private IEnumerator PlayWhiteSpeedLine()
    {
        yield return new WaitForSeconds(SPEED_LINE_ANIM_LENGTH);
        AnimEnd();
    }

    private IEnumerator PlayBlackSpeedLine()
    {
        yield return new WaitForSeconds(SPEED_LINE_ANIM_LENGTH);
        AnimEnd();
    }

    private IEnumerator PlayChangeEffect()
    {
        changeEffect.SetActive(true);
        yield return new WaitForSeconds(CHANGE_EFFECT_ANIM_LENGTH);
        changeEffect.SetActive(false);
        AnimEnd();
    }

    /// <summary>
    /// 演出結束
    /// </summary>
    private void AnimEnd()
    {
        m_count_NeedPlayEffect--;
        // Uses <= so an extra call still ends the step, and only when the count reaches zero.
        if (m_count_NeedPlayEffect <= 0)
        {
            End();
        }
    }

    private void End()
    {
        PerformUI.ToState_SceneEnd();
    }

    #endregion

}
