/*
 * Plays story sequences through one of two players behind a shared abstract contract. A tween
 * player loads JSON takes, their scenes and their assets, and steps through numbered story blocks;
 * a picture-based player hands a take to a UI panel. The public entry points set the play type and
 * click mode on the module, then refuse or skip the request using a playing flag and a seen-take
 * list stored sorted in PlayerPrefs, and only then call the active player's OnSetting. Players
 * reach the module through its singleton to start playback with StartPlayStroy, to read the play
 * type and to clear the playing flag in StoryPlayOver. Tutorial lists always select the tween
 * player, while several other entry points reset the active player to the picture-based one first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the playing flag, the seen-take list and the active player; the nested players call its
/// private members through Singleton&lt;StoryPlayModule&gt;.Ins, so they share this one instance's
/// state.
/// </summary>
public class StoryPlayModule : DataModuleBase
{

    /// <summary>
    /// Groups tweens by story block number and plays one block at a time: blocks are registered
    /// through OnCacheStoryBlockSetting, ordered by Sort, then advanced by OnPushStoryBlock on a
    /// click or by OnAutoPushStoryBlock.
    /// </summary>
    private class StoryBlockController
    {
        /// <summary>
        /// Carries one tween's block number and whether that tween closes the dialogue, built per
        /// tween by AMTWeenPlayer.OnCacheStoryBlockSetting.
        /// </summary>
        public class DialogueType
        {
            public int TargetStoryBlock;
            public bool IsCloseDialogue;
        }

        /// <summary>
        /// Fixed at construction; when true, every auto-push call advances regardless of the
        /// close-dialogue list. AMTWeenPlayer builds the controller with the default false.
        /// </summary>
        private bool m_isAutoPush;

        private Queue<StoryBlock> m_queue_StoryBlock;

        /// <summary>
        /// Recomputed on each dequeue, so it always describes the block now playing, not the
        /// previous one.
        /// </summary>
        private bool m_isAutoPushNextStory;

        /// <summary>
        /// The block last started; null until the first push, so the first push has nothing to
        /// stop.
        /// </summary>
        private StoryBlock m_now_StoryBlack;

        /// <summary>
        /// One entry per closing tween, so a block number can appear more than once; BinarySearch
        /// still finds it.
        /// </summary>
        private List<int> m_list_closeDialogue = new List<int>();
        /// <summary>
        /// One StoryBlock per block number, so tweens that share a number are played and stopped
        /// together.
        /// </summary>
        private Dictionary<int, StoryBlock> m_dic_StoryBlock = new Dictionary<int, StoryBlock>();

        public StoryBlockController(bool iIsAutoPush = false)
        {
            m_isAutoPush = iIsAutoPush;
            m_queue_StoryBlock = new Queue<StoryBlock>();

        }

        /// <summary>
        /// Looks up or creates the block for the tween's number; for example, tweens tagged 2, 2
        /// and 5 give two blocks, the first holding two tweens.
        /// </summary>
        public void OnCacheStoryBlockSetting(DialogueType iDialogueType, AMTween iAMTween)
        {
            int _targetStoryBlock = iDialogueType.TargetStoryBlock;

            StoryBlock _targetStoryTable;
            if (m_dic_StoryBlock.TryGetValue(_targetStoryBlock, out _targetStoryTable))
            {
                _targetStoryTable.AddCacheAMTween(iAMTween);
            }
            else
            {
                _targetStoryTable = new StoryBlock(_targetStoryBlock);
                _targetStoryTable.AddCacheAMTween(iAMTween);

                m_dic_StoryBlock.Add(_targetStoryBlock, _targetStoryTable);
            }

            // A block counts as closing if any one of its tweens reports IsCloseDialogue.
            if (iDialogueType.IsCloseDialogue)
            {
                m_list_closeDialogue.Add(_targetStoryBlock);
            }
        }

        /// <summary>
        /// Must run before the first push: blocks are cached in dictionary order and only here
        /// become a queue ordered by block number, e.g. cached 3,1,2 play as 1,2,3.
        /// </summary>
        public void Sort()
        {
            m_list_closeDialogue.Sort();

            List<StoryBlock> _list_StoryBlock = new List<StoryBlock>(m_dic_StoryBlock.Values);
            // List.Sort uses the explicit IComparable implementation on StoryBlock, which orders
            // by block number.
            _list_StoryBlock.Sort();
            // The dictionary is never emptied, so calling Sort again rebuilds the queue from every
            // cached block, including blocks already played.
            m_queue_StoryBlock = new Queue<StoryBlock>(_list_StoryBlock);
        }

        /// <summary>
        /// Stops the current block before starting the next, so only one block's tweens and target
        /// count are live at a time.
        /// </summary>
        public void OnPushStoryBlock()
        {
            if(m_now_StoryBlack != null)
            {
                StopPlayingStoryBlock();
            }

            PushStoryBlock();
        }

        /// <summary>
        /// Without a closing tween in the current block, and with auto-push off, advancing waits
        /// for a click.
        /// </summary>
        public void OnAutoPushStoryBlock()
        {
            if (m_isAutoPushNextStory || m_isAutoPush)
            {
                OnPushStoryBlock();
            }
        }

        private void PushStoryBlock()
        {
            // An empty queue leaves the current block set, so a further push stops that block
            // again.
            if (m_queue_StoryBlock.Count > 0)
            {
                m_now_StoryBlack = m_queue_StoryBlock.Dequeue();
                // m_list_closeDialogue must be sorted (done in Sort) for BinarySearch to be valid;
                // a block listed there lets OnAutoPushStoryBlock advance without a click.
                m_isAutoPushNextStory = m_list_closeDialogue.BinarySearch(m_now_StoryBlack.GetStoryBlock()) >= 0;
                // Started only after the auto-push flag is set, so anything the start triggers
                // sees the new block's flag.
                m_now_StoryBlack.StartDisabled();
            }
        }

        private void StopPlayingStoryBlock()
        {
            m_now_StoryBlack.Stop();
        }
    }

    /// <summary>
    /// Holds the tweens of one block number; ordering comes from that number alone.
    /// </summary>
    private class StoryBlock : IComparable<StoryBlock>
    {
        private int m_storyBlock;
        private List<AMTween> m_list_AMTween;

        public StoryBlock(int iStoryBlock)
        {
            m_storyBlock = iStoryBlock;
            m_list_AMTween = new List<AMTween>();
        }

        /// <summary>
        /// Implemented explicitly, so it is reached through the interface, as the default comparer
        /// in List.Sort does.
        /// </summary>
        int IComparable<StoryBlock>.CompareTo(StoryBlock iOther)
        {
            return m_storyBlock.CompareTo(iOther.m_storyBlock);
        }

        public void AddCacheAMTween(AMTween iAMTween)
        {
            m_list_AMTween.Add(iAMTween);
        }

        /// <summary>
        /// Only tweens that report IsCount are counted, and AMTween receives that total as its
        /// target count for this block.
        /// </summary>
        public void StartDisabled()
        {
            int _counter = 0;
            foreach (var _amTween in m_list_AMTween)
            {
                // Entries whose implicit bool test fails are skipped for both waking and counting.
                if (_amTween)
                {
                    _amTween.AwakeGameObj();

                    if(_amTween.IsCount())
                    {
                        _counter++;
                    }
                }
            }

            // The count is static on AMTween and shared by all tweens; for example, a block of
            // three tweens where two report IsCount sets the target to 2.
            AMTween.SetTargetCount(_counter);
        }

        /// <summary>
        /// The shared target count is reset before disposing, so nothing still counts against the
        /// finished block.
        /// </summary>
        public void Stop()
        {
            AMTween.ResetTargetCount();
            foreach (var _amTween in m_list_AMTween)
            {
                if(_amTween)
                {
                    _amTween.Dispose();
                }
            }
        }

        public int GetStoryBlock()
        {
            return m_storyBlock;
        }
    }

    /// <summary>
    /// Pairs one tutorial dialogue with its loaded take asset; a null asset marks a dialogue that
    /// only shows text.
    /// </summary>
    private class TutorialList
    {
        private TextAsset m_asset_JsonTake;
        private TeachDialogue m_teachDialogue;


        /// <summary>
        /// Used for dialogues whose take name is the null setting, so IsNullTake is true for them.
        /// </summary>
        public TutorialList(TeachDialogue iTeachDialogue) : this(null, iTeachDialogue) { }
        public TutorialList(TextAsset iAsset_JsonTake, TeachDialogue iTeachDialogue)
        {
            m_asset_JsonTake = iAsset_JsonTake;
            m_teachDialogue = iTeachDialogue;
        }

        public bool IsNullTake()
        {
            return m_asset_JsonTake == null;
        }
        public TextAsset GetTextAsset()
        {
            return m_asset_JsonTake;
        }
        public string GetTutorialText()
        {
            return m_teachDialogue.TalkStr;
        }
        public string GetTalkVoice()
        {
            // Gives the dialogue voice only when RPS_ProjectSettings.isVersion_JpOnlyJ is set,
            // otherwise RPS_Const.NullSetting.
            return RPS_ProjectSettings.isVersion_JpOnlyJ ? m_teachDialogue.TalkVoice : RPS_Const.NullSetting;
        }
    }

    /// <summary>
    /// Keeps a take's instantiated GameObjects and loaded AudioClips in separate maps keyed by
    /// ObjID ID.
    /// </summary>
    private class CacheDictionary
    {
        private Dictionary<string, GameObject> m_storyGO;
        private Dictionary<string, AudioClip> m_storyAudio;

        public CacheDictionary()
        {
            m_storyGO = new Dictionary<string, GameObject>();
            m_storyAudio = new Dictionary<string, AudioClip>();
        }

        public Dictionary<string, GameObject> GO()
        {
            return m_storyGO;
        }
        public Dictionary<string, AudioClip> Audio()
        {
            return m_storyAudio;
        }

        /// <summary>
        /// Routes by runtime type, so a caller may pass both a GameObject and an AudioClip for one
        /// ID even when one is null; nulls and other types are ignored, and a repeated key throws
        /// as Dictionary.Add does.
        /// </summary>
        public void Add<T>(string iResourceKey, T iDicObj)
        {
            if(iDicObj != null)
            {
                if (iDicObj is GameObject)
                {
                    m_storyGO.Add(iResourceKey, iDicObj as GameObject);
                }
                else if (iDicObj is AudioClip)
                {
                    m_storyAudio.Add(iResourceKey, iDicObj as AudioClip);
                }
            }
        }

        public void Clear()
        {
            m_storyGO.Clear();
            m_storyAudio.Clear();
        }
    }

    /// <summary>
    /// Common contract for the two players; b_StoryModule resolves the module singleton on every
    /// access.
    /// </summary>
    private abstract class StoryPlayerIntFas
    {
        protected StoryPlayModule b_StoryModule { get { return Singleton<StoryPlayModule>.Ins; } }

        public abstract void OnSetting(String iResource_TakeName, Action iPlayOverCallback);
        public abstract void OnSetting_Teaching(List<TeachDialogue> iTakeList, Action iCallBack);
        public abstract void StartPlay();
        public abstract void OnClickEvent_PushStory();

        public abstract void OnSkipStory();

        public abstract bool IsExistStory(string iStoryID);
    }

    /// <summary>
    /// Plays JSON takes whose tweens ParseTakeModule builds: it loads the take's scene when one is
    /// named, reuses or loads one asset per ObjID, then runs the given action. It also drives
    /// tutorial lists, Switcher and Partial follow-up takes, and the story-block controller.
    /// </summary>
    private class AMTWeenPlayer : StoryPlayerIntFas
    {
        /// <summary>
        /// Objects of the current take; replaced wholesale when a take's loads finish.
        /// </summary>
        private CacheDictionary m_cacheDic;
        /// <summary>
        /// Set by TweenListPlayOver and consumed by the next click.
        /// </summary>
        private bool m_isTweenListPlayOver;

        private StoryBlockController m_storyBlockController;

        private Action m_playOverCallback;

        // Assets
        private GameObject m_storySceneGobj;
        private GameObject m_root_StorySceneGobj;
        private GameObject m_root_BattleSceneGobj;

        /// <summary>
        /// True from the first load request of a take until CheckParseJsonTakeOver; tutorial clicks
        /// and CloseAllTeachingTakeObj check it.
        /// </summary>
        private bool m_isWaitAssetLoad;
        /// <summary>
        /// Records a close requested during loading; PlayNextJsonTake carries it out.
        /// </summary>
        private bool m_isDelayPlayOverEvent;

        /// <summary>
        /// The tutorial entry now shown; GetTutorialText and GetTutorialVoice read from it.
        /// </summary>
        private TutorialList m_tutorialStartTake;
        private Queue<TutorialList> m_queue_TutorialTake;

        /// <summary>
        /// Remaining Partial-mode takes, taken from the front; TweenListPlayOver treats null the
        /// same as an empty list.
        /// </summary>
        private List<TextAsset> m_list_PlayJsonTake;

        /// <summary>
        /// Read from the module on every access, so a mode change there, such as BreakStory, is
        /// seen at once.
        /// </summary>
        private ePlayStoryType ePlayType { get { return b_StoryModule.m_ePlayStoryType; } }

        private void AssetLoad(String iResource_AssetName, Action<UnityEngine.Object> iAssetObj)
        {
            b_StoryModule.AssetLoad(iResource_AssetName, iAssetObj);
        }

        /// <summary>
        /// Runs after all loads of a take; unused objects from the old cache were already
        /// destroyed, so swapping in the new cache drops nothing still needed.
        /// </summary>
        private void CheckParseJsonTakeOver(CacheDictionary iNewCacheDic, Action iStartJsonTakeCallBack)
        {
            m_isWaitAssetLoad = false;
            m_cacheDic = iNewCacheDic;
            iStartJsonTakeCallBack();
        }

        /// <summary>
        /// Resets per-story state and passes ParseTakeModule.InitialJsonTake as the action to run
        /// once the first take's assets are ready.
        /// </summary>
        public void PlayStory(JSONTake iJsonTake, Action iPlayOverCallback)
        {
            m_isTweenListPlayOver = false;
            m_playOverCallback = iPlayOverCallback;

            // A fresh cache means nothing is reused from a previous story; reuse only happens
            // between takes of one story, whose click paths call ParseStoryJsonTake without coming
            // here.
            m_cacheDic = new CacheDictionary();
            m_storyBlockController = new StoryBlockController();

            ParseStoryJsonTake(iJsonTake, Singleton<ParseTakeModule>.Ins.InitialJsonTake);
        }

        private void ParseStoryJsonTake(JSONTake iStoryTake, Action iExcutePlayAction)
        {
            // The take is handed to ParseTakeModule before any loading, so it is already set when
            // the ready action runs.
            Singleton<ParseTakeModule>.Ins.SetJsonTake(iStoryTake);

            // A take with no scene keeps whatever scene objects are already present.
            if (IsTakeNotExistScene(iStoryTake))
            {
                CreateJsonTakeNeedGObj(iStoryTake, iExcutePlayAction);
                return;
            }

            // Runs once the scene has loaded: it stores the scene, finds both roots, hides the
            // hero objects, switches to the story root, and only then creates the take's objects.
            Action<GameObject> _action_AssetCreatObj = (iscene) =>
            {
                m_storySceneGobj = iscene;
                m_root_StorySceneGobj = FindTargetChild("scene_Story");
                m_root_BattleSceneGobj = FindTargetChild("scene_root");

                GameObject _homeHero = FindTargetChild("home_hero");
                GameObject _teamHero = FindTargetChild("team_hero");
                GameObject _godHero = FindTargetChild("goddess_hero");

                // Each hero child is hidden only if the scene has it.
                if (_homeHero)
                {
                    _homeHero.SetActive(false);
                }

                if (_teamHero)
                {
                    _teamHero.SetActive(false);
                }

                if (_godHero)
                {
                    _godHero.SetActive(false);
                }

                OpenStoryUseSceneRoot();
                CreateJsonTakeNeedGObj(iStoryTake, iExcutePlayAction);
            };

            // Loading continues in the callback above; this method returns before the scene is
            // ready.
            Singleton<SceneModule>.Ins.LoadLevel(iStoryTake.sceneSeting.SceneName, _action_AssetCreatObj);
        }

        /// <summary>
        /// Builds a new cache for the take, moving matching entries out of the old cache and
        /// loading the rest; a shared counter decides which completion finishes the take.
        /// </summary>
        private void CreateJsonTakeNeedGObj(JSONTake iJsonTake, Action iExcutePlayAction)
        {
            if (IsCheckResourcePass(iJsonTake))
            {
                CacheDictionary _new_CacheDic = new CacheDictionary();
                // IsCheckResourcePass above may already have rewritten assets to their "_s" names,
                // so the loop loads those.
                int _lengTh = iJsonTake.ObjIDs.Length;

                int _requestCounter = 0;

                for (int i = 0; i < _lengTh; i++)
                {
                    ObjID _objIdClz = iJsonTake.ObjIDs[i];

                    // Reused entries are taken out of the old cache so the later destroy pass
                    // skips them.
                    GameObject _targetCacheObj = RemoveTargetFormCacheDic(m_cacheDic.GO(), _objIdClz.ID);
                    AudioClip _audioClip = RemoveTargetFormCacheDic(m_cacheDic.Audio(), _objIdClz.ID);

                    // If an object has been cached, use that object directly.
                    if (_targetCacheObj || _audioClip)
                    {
                        // Add ignores whichever of the two is null, so only the reused one is
                        // stored.
                        _new_CacheDic.Add(_objIdClz.ID, _targetCacheObj);
                        _new_CacheDic.Add(_objIdClz.ID, _audioClip);
                        continue;
                    }

                    // The counter is captured by the callbacks below, so each one decrements the
                    // same live value.
                    m_isWaitAssetLoad = true;
                    ++_requestCounter;
                    // Create Instantiate and AudioClip.
                    AssetLoad(_objIdClz.Asset, (iCreatAssetObj) =>
                    {
                        // All callbacks of this pass write into the same new cache.
                        SetGameObjectToCacheDic(iCreatAssetObj, _new_CacheDic, _objIdClz.ID);

                        // Each load callback decrements the shared counter; only the last
                        // completed load finishes parsing, whatever order they return in.
                        if (--_requestCounter == 0) // If this object solution been completed as last asset, and execute action.
                        {
                            CheckParseJsonTakeOver(_new_CacheDic, iExcutePlayAction);
                        }
                    });

                }

                // Release unused objects.
                DestroyCacheGObj();

                // When every object was reused from the old cache no load was started, so
                // finishing happens here synchronously.
                if (_requestCounter == 0)
                {
                    CheckParseJsonTakeOver(_new_CacheDic, iExcutePlayAction);
                }
            }
            else
            {
                // A failed check ends the story through the normal teardown, so the over-callback
                // still runs.
                Debug.LogError("發生資源檢查未過事件，將不撥放該劇情，請洽視覺、劇情人員");
                DestroyStoryCreateObj();
            }
        }

        /// <summary>
        /// Returns null on a miss; the entry is removed only when found and its bool test passes.
        /// </summary>
        private T RemoveTargetFormCacheDic<T>(Dictionary<string, T> iCache_Dic, string iResourceKey) where T : UnityEngine.Object
        {
            T _out;
            _out = FindTargetFormCacheDic(iCache_Dic, iResourceKey);

            if (_out)
            {
                iCache_Dic.Remove(iResourceKey);
            }

            return _out;
        }

        /// <summary>
        /// GameObjects are instantiated before caching while audio clips are stored as loaded; an
        /// ID already present is skipped, so the first object for an ID is kept.
        /// </summary>
        private void SetGameObjectToCacheDic(UnityEngine.Object obj, CacheDictionary iCacheDic, string iKeyID)
        {
            if (obj is GameObject)
            {
                if (!FindTargetFormCacheDic(iCacheDic.GO(), iKeyID))
                {
                    // Instantiated copies start inactive and keep the source name without the
                    // "(Clone)" suffix.
                    var _gObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                    _gObj.name = obj.name;
                    _gObj.SetActive(false);
                    iCacheDic.Add(iKeyID, _gObj);
                }
            }
            else if (obj is AudioClip)
            {
                if (!FindTargetFormCacheDic(iCacheDic.Audio(), iKeyID))
                {
                    iCacheDic.Add(iKeyID, obj as AudioClip);
                }
            }
        }

        /// <summary>
        /// Returns null on a miss instead of throwing, so callers can use Unity's bool test.
        /// </summary>
        private T FindTargetFormCacheDic<T>(Dictionary<string, T> iCache_Dic, string iResourceKey) where T : UnityEngine.Object
        {
            T _out;
            if (iCache_Dic.TryGetValue(iResourceKey, out _out))
            {
                return _out;
            }

            return null;
        }

        /// <summary>
        /// Prefers the "_s" variant of an asset when the project has it; the ObjID is rewritten in
        /// place, so later loads use the new name.
        /// </summary>
        private void SetObjIdClz_forNewAssetID(ObjID iObjIdClz)
        {
            // For example, "bg" becomes "bg_s" when the project resolves "bg_s"; names already
            // ending in "_s" are left alone.
            if (!iObjIdClz.Asset.EndsWith("_s"))
            {
                string _new_AssetID = iObjIdClz.Asset + "_s";
                if (IsCheckProjectAssetPass(_new_AssetID))
                {
                    iObjIdClz.Asset = _new_AssetID;
                }
            }
        }

        private bool IsCheckProjectAssetPass(string iAsset)
        {
            return b_StoryModule.IsCheckProjectAssetPass(iAsset);
        }

        /// <summary>
        /// Both roots are toggled only when the story root was found in the scene.
        /// </summary>
        private void OpenStoryUseSceneRoot()
        {
            if (m_root_StorySceneGobj)
            {
                m_root_StorySceneGobj.SetActive(true);
                m_root_BattleSceneGobj.SetActive(false);
            }
        }

        /// <summary>
        /// Reverses OpenStoryUseSceneRoot during teardown.
        /// </summary>
        private void CloseStoryUseSceneRoot()
        {
            if (m_root_StorySceneGobj)
            {
                m_root_StorySceneGobj.SetActive(false);
                m_root_BattleSceneGobj.SetActive(true);
            }
        }

        /// <summary>
        /// Ready action for takes after the first: it builds the tweens on the cached objects, then
        /// carries out a close requested while loading.
        /// </summary>
        private void PlayNextJsonTake()
        {
            Singleton<ParseTakeModule>.Ins.CreateAMTweenOnGameObj();
            if (m_isDelayPlayOverEvent)
            {
                m_isDelayPlayOverEvent = false;
                AMTween.Stop();
                DestroyStoryCreateObj();
            }
        }

        /// <summary>
        /// Entry for a story's first take; goes through PlayStory, so story state is reset.
        /// </summary>
        private void ParseStoryTakeAsset(TextAsset iAsset_JsonTake, Action iPlayOverAction)
        {
            PlayStory(DeserializeJson(iAsset_JsonTake), iPlayOverAction);
        }

        /// <summary>
        /// Entry for later takes; keeps the current cache and controller.
        /// </summary>
        private void ParseStoryJsonTake(TextAsset iAsset_StoryTake, Action iExcutePlayAction)
        {
            ParseStoryJsonTake(DeserializeJson(iAsset_StoryTake), iExcutePlayAction);
        }

        /// <summary>
        /// Transform.Find searches the scene object's children by name, not the whole scene.
        /// </summary>
        private GameObject FindTargetChild(string iChildName)
        {
            var _targetTransform = m_storySceneGobj.transform.Find(iChildName);
            if (_targetTransform)
            {
                return _targetTransform.gameObject;
            }

            return null;
        }

        /// <summary>
        /// Only GameObjects are destroyed; cached audio clips are loaded assets, not instances.
        /// </summary>
        private void DestroyCacheGObj()
        {
            DestroyCacheGObj(m_cacheDic.GO());
        }

        /// <summary>
        /// Values are copied to a list before destroying; the dictionary keeps its entries until
        /// Clear.
        /// </summary>
        private void DestroyCacheGObj<T>(Dictionary<string, T> iDic_CacheGOj) where T : UnityEngine.Object
        {
            if (iDic_CacheGOj.Count > 0)
            {
                List<T> _list_GObj = new List<T>(iDic_CacheGOj.Values);
                int _lengTh = _list_GObj.Count;

                for (int i = 0; i < _lengTh; i++)
                {
                    UnityEngine.Object.Destroy(_list_GObj[i]);
                }
            }
        }

        private void OnPushStoryBlock()
        {
            m_storyBlockController.OnPushStoryBlock();
        }

        /// <summary>
        /// Partial mode: starts the next queued take; with none left, the click does nothing.
        /// </summary>
        private void OnClickPlayNextTake()
        {
            TextAsset _nextJsonTake;
            if (IsExitJsonTake(out _nextJsonTake))
            {
                ParseStoryJsonTake(_nextJsonTake, PlayNextJsonTake);
            }
        }

        /// <summary>
        /// Null or empty scene name means the take needs no scene and only its objects are created.
        /// </summary>
        private bool IsTakeNotExistScene(JSONTake iJsonTake)
        {
            return iJsonTake.sceneSeting.SceneName == null || iJsonTake.sceneSeting.SceneName == String.Empty;
        }

        /// <summary>
        /// Stops at the first asset the project cannot resolve; the whole take is then dropped
        /// instead of played partly.
        /// </summary>
        private bool IsCheckResourcePass(JSONTake iJsonTake)
        {
            int _leng = iJsonTake.ObjIDs.Length;

            for (int i = 0; i < _leng; i++)
            {
                ObjID _objIdClz = iJsonTake.ObjIDs[i];

                SetObjIdClz_forNewAssetID(_objIdClz);

                if (!IsCheckProjectAssetPass(_objIdClz.Asset))
                {
                    Debug.LogError("專案內找不到資源, AssetID : " + _objIdClz.Asset);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Empties both maps without destroying anything; DestroyCacheGObj does that first.
        /// </summary>
        private void Clear()
        {
            m_cacheDic.Clear();
        }

        /// <summary>
        /// Non-tutorial stories resume the background music paused in StartPlayStroy.
        /// </summary>
        private void OnComeBackToSceneSetting()
        {
            // Empty when no scene was loaded for this story.
            var _currentScene = m_storySceneGobj != null ? m_storySceneGobj.name : String.Empty;

            // Each type asks SceneModule whether its scene should go; BattleTutorial always
            // deletes it, and other types keep it.
            switch (ePlayType)
            {
                case ePlayStoryType.Font:
                    if (Singleton<SceneModule>.Ins.isDeleteFontStorySceneAsset_FontStoryToFight(_currentScene))
                    {
                        Singleton<SceneModule>.Ins.DeleteSceneObj(_currentScene);
                    }
                    break;

                case ePlayStoryType.Rear:
                    if (Singleton<SceneModule>.Ins.isDeleteRearStorySceneAsset_RearStoryToHome(_currentScene))
                    {
                        Singleton<SceneModule>.Ins.DeleteSceneObj(_currentScene);
                    }
                    break;
                case ePlayStoryType.Single:
                case ePlayStoryType.Partial:
                    if (Singleton<SceneModule>.Ins.isDeleteSingleStorySceneAsset_SingleStoryToHome(_currentScene))
                    {
                        Singleton<SceneModule>.Ins.DeleteSceneObj(_currentScene);
                    }
                    break;
                case ePlayStoryType.BattleTutorial:
                    Singleton<SceneModule>.Ins.DeleteSceneObj(_currentScene);
                    break;
            }

            if (IsOnTutorial() == false)
            {
                Singleton<SoundModule>.Ins.ResumeBGM();
            }
        }

        /// <summary>
        /// Order matters: the playing flag is cleared before the scene is handled and the
        /// over-callback runs last, so the callback may start a new story.
        /// </summary>
        private void DestroyStoryCreateObj()
        {
            // ParseTakeModule cleanup comes first, then the cached objects are destroyed and the
            // maps emptied.
            Singleton<ParseTakeModule>.Ins.OnDestroySetting();
            DestroyCacheGObj();
            Clear();
            b_StoryModule.StoryPlayOver();
            OnComeBackToSceneSetting();
            CloseStoryUseSceneRoot();
            ExecutePlayOverCallback();
        }

        /// <summary>
        /// The callback is cleared before it is invoked so a re-entrant or repeated call cannot run
        /// it twice.
        /// </summary>
        private void ExecutePlayOverCallback()
        {
            if (m_playOverCallback != null)
            {
                var _nowCallBack = m_playOverCallback;
                m_playOverCallback = null;
                _nowCallBack();
            }
        }

        private bool IsUseClickPushStory()
        {
            return b_StoryModule.IsUseClickPushStory();
        }

        /// <summary>
        /// Removes and returns the front take, or gives null and false when none remain.
        /// </summary>
        private bool IsExitJsonTake(out TextAsset iAsset_JSONTake)
        {
            if (m_list_PlayJsonTake.Count > 0)
            {
                iAsset_JSONTake = m_list_PlayJsonTake[0];
                m_list_PlayJsonTake.RemoveAt(0);
                return true;
            }

            iAsset_JSONTake = null;
            return false;
        }

        /// <summary>
        /// Wraps the caller's callback so the first tutorial entry starts once all takes are
        /// loaded.
        /// </summary>
        private void OnParseListTakeName(List<TeachDialogue> iList_TeachDialogue, Action iOverStoryCallback)
        {
            ParseListTakeName(iList_TeachDialogue, () => OnParseListTakeOver(iOverStoryCallback));
        }

        /// <summary>
        /// The first dialogue is consumed here; if it has no take, nothing plays until the first
        /// click.
        /// </summary>
        private void OnParseListTakeOver(Action iOverStoryCallback)
        {
            m_tutorialStartTake = m_queue_TutorialTake.Dequeue();

            if (m_tutorialStartTake.IsNullTake() == false)
            {
                ParseStoryTakeAsset(m_tutorialStartTake.GetTextAsset(), iOverStoryCallback);
            }
        }

        /// <summary>
        /// Entries with the null setting name are added right away and removed from the input list,
        /// so i is stepped back to not skip the next item.
        /// </summary>
        private void ParseListTakeName(List<TeachDialogue> iList_TeachDialogue, Action iLoadCallback)
        {
            // Sized to the original count, so each dialogue keeps its slot even though the input
            // list shrinks.
            var _list_PlayJsonTake = new TutorialList[iList_TeachDialogue.Count];
            // Stays false while the loop runs, so a callback cannot build the queue before every
            // load has been requested.
            var _isLoopOver = false;

            var _index = 0;
            for (int i = 0; i < iList_TeachDialogue.Count; i++)
            {
                var _teachDialogue = iList_TeachDialogue[i];

                // The take name is compared with the null setting's string form.
                if (_teachDialogue.TakeName.Equals(RPS_Const.NullDataOnSetting.ToString()) == false)
                {
                    // A per-iteration copy, so each callback writes its own slot.
                    var _index_lessGarbageCollection = _index;
                    AssetLoad(_teachDialogue.TakeName, (iAssetObj) =>
                    {
                        // The input list doubles as a pending counter: each loaded entry is
                        // removed, and the queue is built when it reaches zero.
                        if (iList_TeachDialogue.Remove(_teachDialogue))
                        {
                            // Entries keep their list position, whatever order the loads complete in.
                            _list_PlayJsonTake[_index_lessGarbageCollection] = new TutorialList(iAssetObj as TextAsset, _teachDialogue);
                        }

                        if (_isLoopOver && iList_TeachDialogue.Count == 0)
                        {
                            OnSetQueue_TutorialTake(_list_PlayJsonTake);
                            iLoadCallback();
                        }
                    });
                }
                else
                {
                    _list_PlayJsonTake[_index] = new TutorialList(_teachDialogue);
                    iList_TeachDialogue.RemoveAt(i);
                    i--;
                }

                // Advances in both branches, so it counts original positions while i is stepped
                // back; for [A, null, B], A gets slot 0, null slot 1 and B slot 2.
                _index++;
            }

            _isLoopOver = true;
            // Covers lists made only of null-named entries, and loads that all finished during the
            // loop.
            if (iList_TeachDialogue.Count == 0)
            {
                OnSetQueue_TutorialTake(_list_PlayJsonTake);
                iLoadCallback();
            }
        }

        private void OnSetQueue_TutorialTake(IEnumerable<TutorialList> iIEnumer_Tutorial)
        {
            m_queue_TutorialTake = new Queue<TutorialList>(iIEnumer_Tutorial);
        }

        private void OnSetList_PlayJsonTake(List<TextAsset> iList_Tutorial)
        {
            m_list_PlayJsonTake = iList_Tutorial;
        }

        #region Tutorial
        /// <summary>
        /// Writes into the shared dialog table and hands it to ParseTakeModule; SetDialogHash must
        /// have supplied the table first.
        /// </summary>
        private void OnDynamicDialogStoryMode(String iRestContentTxt)
        {
            m_dialogHash["disable"] = false;
            m_dialogHash["content"] = iRestContentTxt;
            Singleton<ParseTakeModule>.Ins.RestDialogMessage(m_dialogHash);
        }

        /// <summary>
        /// Same as the dynamic dialog, but with zero delay and time, and sent to the black panel
        /// instead.
        /// </summary>
        private void OnTutorialTxtResetting(String iRestContentTxt)
        {
            m_dialogHash["disable"] = false;
            m_dialogHash["content"] = iRestContentTxt;
            m_dialogHash["delay"] = 0f;
            m_dialogHash["time"] = 0f;
			Singleton<ParseTakeModule>.Ins.RestBlackPanelMessage(m_dialogHash);
        }
        #endregion

        /// <summary>
        /// Called per tween with its parsed action table; the entry goes to the controller of the
        /// story now playing.
        /// </summary>
        public void OnCacheStoryBlockSetting(Hashtable iActionTable, AMTween iAMTween)
        {
            // The block number may arrive as float or int from the parsed table; a float is
            // truncated, e.g. 2.9 becomes block 2.
            int _storyBlock;
            if (iActionTable["story_block"] is float)
            {
                _storyBlock = (int)((float)iActionTable["story_block"]);
            }
            else
            {
                _storyBlock = (int)iActionTable["story_block"];
            }
            m_storyBlockController.OnCacheStoryBlockSetting(new StoryBlockController.DialogueType()
            {
                IsCloseDialogue = iAMTween.IsCloseDialogue(),
                TargetStoryBlock = _storyBlock,
            },
            iAMTween);
        }

        /// <summary>
        /// Loads the take asset, then starts it through PlayStory with the caller's over-callback.
        /// </summary>
        public override void OnSetting(String iResource_TakeName, Action iPlayOverCallback)
        {
            AssetLoad(iResource_TakeName, (iAssset_JsonTake) => ParseStoryTakeAsset(iAssset_JsonTake as TextAsset, iPlayOverCallback));
        }

        /// <summary>
        /// A click after the tween list has finished is consumed here and only Partial or
        /// DynamicDialog act on it.
        /// </summary>
        public override void OnClickEvent_PushStory()
        {
            if (m_isTweenListPlayOver)
            {
                m_isTweenListPlayOver = false;

                if (ePlayType == ePlayStoryType.Partial)
                {
                    OnClickPlayNextTake();
                }
                else if(ePlayType == ePlayStoryType.DynamicDialog)
                {
                    OnDynamicDialogStoryMode(b_StoryModule.m_func_OnClickDialog());
                }
                return;
            }

            // m_isSwitching blocks further clicks until the next take has loaded and been parsed.
            if (m_isSwitching == false && ePlayType == ePlayStoryType.Switcher)
            {
                m_isSwitching = true;

                // Current tweens are stopped before the next take is requested.
                AMTween.Stop();

                AssetLoad(b_StoryModule.m_func_OnClickPlayNextTake(), (iAsset_JsonTake) =>
                    ParseStoryJsonTake(iAsset_JsonTake as TextAsset, () => 
                    {
                        m_isSwitching = false;
                        PlayNextJsonTake();
                    }));

                return;
            }

            // Tutorial clicks step through the queued dialogues one per click.
            if (ePlayType == ePlayStoryType.Tutorial)
            {
                if (m_queue_TutorialTake.Count > 0)
                {
                    // A click during loading is dropped and the entry stays queued.
                    if (m_isWaitAssetLoad) { return; }

                    m_tutorialStartTake = m_queue_TutorialTake.Dequeue();

                    //This dialog not for playing a JsonTake.
                    if (m_tutorialStartTake.IsNullTake())
                    {
                        if(m_dialogHash.ContainsKey("DialogRootObj"))
                        {
                            OnDynamicDialogStoryMode(m_tutorialStartTake.GetTutorialText());
                        }
                        else
                        {
                            OnTutorialTxtResetting(m_tutorialStartTake.GetTutorialText());
                        }
                    }
                    else if (m_isWaitAssetLoad == false)
                    {
                        ParseStoryJsonTake(m_tutorialStartTake.GetTextAsset(), PlayNextJsonTake);
                    }
                }
                else
                {
                    // The click after the last dialogue fires the over-callback, which is cleared
                    // when it runs.
                    ExecutePlayOverCallback();
                }
                return;
            }

            // All other types advance story blocks on a click only in click-push mode.
            if (IsUseClickPushStory())
            {
                OnPushStoryBlock();
            }
        }

        /// <summary>
        /// Click-push mode orders the blocks and starts the first; otherwise the tutorial voice
        /// plays and all tweens start, which relies on m_tutorialStartTake having been set by the
        /// tutorial flow.
        /// </summary>
        public override void StartPlay()
        {
            if (IsUseClickPushStory())
            {
                m_storyBlockController.Sort();
                OnPushStoryBlock();
                return;
            }

            Singleton<SoundModule>.Ins.PlaySE(GetTutorialVoice());
            AMTween.StartDisabled();
        }

        /// <summary>
        /// Tutorial and switching states ignore tween completion; a tutorial advances only by
        /// clicks.
        /// </summary>
        public void TweenListPlayOver()
        {
            if (ePlayType == ePlayStoryType.Tutorial || m_isSwitching) { return; }

            m_isTweenListPlayOver = true;

            // Dynamic dialogs stay open after the tween list ends; the next click supplies new
            // text instead.
            if (ePlayType == ePlayStoryType.DynamicDialog) { return; }

            // Destroy this truchkit components
            if (m_list_PlayJsonTake != null)
            {
                // With takes still queued, objects are kept for the next click.
                if (m_list_PlayJsonTake.Count == 0)
                {
                    DestroyStoryCreateObj();
                }
            }
            else
            {
                DestroyStoryCreateObj();
            }
        }

        /// <summary>
        /// Returns the live maps; the module's GetGO and GetAudioClip look up in them.
        /// </summary>
        public Dictionary<string, AudioClip> GetDiction_CacheAudio()
        {
            return m_cacheDic.Audio();
        }
        public Dictionary<string, GameObject> GetDiction_CacheGO()
        {
            return m_cacheDic.GO();
        }

        public void OnAutoPushStoryBlock()
        {
            m_storyBlockController.OnAutoPushStoryBlock();
        }

        /// <summary>
        /// While assets are still loading, closing is deferred; PlayNextJsonTake closes the
        /// objects and fires the over-callback once the load completes.
        /// </summary>
        public void CloseAllTeachingTakeObj()
        {
            if (m_isWaitAssetLoad == false)
            {
                AMTween.Stop();
                DestroyStoryCreateObj();
            }
            else
            {
                m_isDelayPlayOverEvent = true;
            }
        }

        /// <summary>
        /// True from a Switcher click until the next take's ready action runs; TweenListPlayOver
        /// ignores completions meanwhile.
        /// </summary>
        private bool m_isSwitching;

        /// <summary>
        /// Shared table that the tutorial and dynamic-dialog methods overwrite before each send.
        /// </summary>
        private Hashtable m_dialogHash;
        public void SetDialogHash(Hashtable iDialogHash)
        {
            m_dialogHash = iDialogHash;
        }

        public bool IsOnTutorial()
        {
            return ePlayType == ePlayStoryType.Tutorial;
        }

        public string GetTutorialText()
        {
            return m_tutorialStartTake.GetTutorialText();
        }
        public string GetTutorialVoice()
        {
            return m_tutorialStartTake.GetTalkVoice();
        }

        public override void OnSetting_Teaching(List<TeachDialogue> iTakeList, Action iCallBack)
        {
            OnParseListTakeName(iTakeList, iCallBack);
        }

        /// <summary>
        /// Skipping only stops all tweens.
        /// </summary>
        public override void OnSkipStory()
        {
            AMTween.Stop();
        }

        public override bool IsExistStory(string iStoryID)
        {
            return RPSUtility.Logic.IsExistResource(iStoryID);
        }
    }

    /// <summary>
    /// Plays a take through a Story_PerformUI panel with a skip button; the tutorial and click
    /// members are empty for this player.
    /// </summary>
    private class TwoDimensionPlayer : StoryPlayerIntFas
    {
        private Story_PerformUI m_story_PerformUI;

        private Action m_playOverCallback;

        /// <summary>
        /// Clicks routed through the module do nothing for this player.
        /// </summary>
        public override void OnClickEvent_PushStory()
        {
        }

        public override void OnSetting(string iResource_TakeName, Action iPlayOverCallback)
        {
            // The wrapper clears the playing state before the caller's callback runs.
            m_playOverCallback = () =>
            {
                b_StoryModule.StoryPlayOver();
                iPlayOverCallback();
            };



            // The loading tip is shown only when no loading view is already up.
            if (Singleton<LoadingViewModule>.Ins.isLoading ==false)
            {
                Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
            }
            // The skip button is created first and passed to the panel; StartPlayStroy runs only
            // once the panel exists.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("SkipBtn", (iInstantiateObj) =>
            {
                var _skipBtn = iInstantiateObj.AddComponent<SkipStoryBtn_UIComp>();
                _skipBtn.OnSkipClick(OnSkipStory);

                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Story_PerformUI>("Story_PerfromUI", (iMainUI) =>
                {
                    m_story_PerformUI = iMainUI;
                    b_StoryModule.StartPlayStroy();
                }, iResource_TakeName, _skipBtn.gameObject);
            });

        }

        public override void OnSetting_Teaching(List<TeachDialogue> iTakeList, Action iCallBack)
        {
        }

        public override void OnSkipStory()
        {
            m_story_PerformUI.OnClickEvent_SkipStory();
        }

        public override void StartPlay()
        {
            m_story_PerformUI.Play(m_playOverCallback);
        }

        public override bool IsExistStory(string iStoryID)
        {
            // A story exists when the StoryData settings hold at least one row with that id.
            var _List2DStoryD = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StoryData>>(ExcelEnum.StoryData.id, iStoryID);
            return (_List2DStoryD != null && _List2DStoryD.Count > 0);
        }
    }

    /// <summary>
    /// Mode of the current request; it selects click handling, scene cleanup, seen-list behaviour
    /// and skip-button visibility.
    /// </summary>
    public enum ePlayStoryType
    {
        Font,
        Rear,
        Single,
        Partial,
        DynamicDialog,
        Switcher,
        Tutorial,
        BattleTutorial,
        UseClickPushDialog,
        BreakStory
    }

    /// <summary>
    /// Name-keyed materials, cleared whenever a story ends.
    /// </summary>
    private Dictionary<string, Material> storyMat;
    public bool GetMat(string name ,out Material go)
    {
        // Returns false both for a missing name and for a stored object that has been destroyed.
        if (storyMat.ContainsKey(name))
        {
            if (storyMat.TryGetValue(name, out go))
            {
                if (go)
                {
                    return true;
                }
            }
        }
        go = null;
        return false;
    }

    /// <summary>
    /// Same lookup rules as GetMat, for sprites.
    /// </summary>
    private Dictionary<string, Sprite> storySpr;
    public bool GetSpr(string name, out Sprite go)
    {
        if (storySpr.ContainsKey(name))
        {
            if (storySpr.TryGetValue(name, out go))
            {
                if (go)
                {
                    return true;
                }
            }
        }
        go = null;
        return false;
    }

    private AssetRowModule m_assetRowModule;
    /// <summary>
    /// Active player; SetStorySystem selects the picture-based one and PlayTeachingTakeList the
    /// tween one.
    /// </summary>
    private StoryPlayerIntFas m_StoryPlayerIntFas;
    private AMTWeenPlayer m_AMTweenPlayer;
    private TwoDimensionPlayer m_TwoDimensionPlayer;
    /// <summary>
    /// Set by each public play method before PlayStory and read by the players through ePlayType.
    /// </summary>
    private ePlayStoryType m_ePlayStoryType;
    /// <summary>
    /// True for Font, Rear and Single, false for tutorials; the other entry points keep the
    /// previous value.
    /// </summary>
    private bool m_isUseClickPushStory;


    /// <summary>
    /// Supplied by PlayStoryDynamicDialog and called on a click after the tweens finish to get the
    /// next text.
    /// </summary>
    private Func<string> m_func_OnClickDialog;
    /// <summary>
    /// Supplied by PlayStorySwitcher and called on each Switcher click to get the next take name.
    /// </summary>
    private Func<string> m_func_OnClickPlayNextTake;

    /// <summary>
    /// Set by StoryPlaying and cleared by StoryPlayOver.
    /// </summary>
    private bool m_isStoryPlaying;

    /// <summary>
    /// PlayerPrefs key under which the sorted seen-take names are saved.
    /// </summary>
    private const String KEY_SaveStoryTakeName = "StoryTakeName";
    /// <summary>
    /// Loaded lazily on the first IsPlayStory call and kept sorted afterwards.
    /// </summary>
    private List<string> m_list_haveBeenPlayedStoryTake;

    // ===== DataModuleBase Standard Override Area =====
    public override void OnDataModuleMessage(params object[] iObjects) { return; }

    /// <summary>
    /// Both module hooks are no-ops for this module.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) { return; }
    //==== End of DataModuleBase required method overrides=====


    private void Start()
    {
        // Builds both players and selects the picture-based one before signalling that
        // initialisation is complete.
        m_assetRowModule = Singleton<AssetRowModule>.Ins;

        storyMat = new Dictionary<string, Material>();
        storySpr = new Dictionary<string, Sprite>();

        m_AMTweenPlayer = new AMTWeenPlayer();
        m_TwoDimensionPlayer = new TwoDimensionPlayer();
        SetStorySystem();

        if (InitComplete_OutCallBack != null) { InitComplete_OutCallBack(); }
    }

    /// <summary>
    /// Global replay switch read by IsPlayStory; it makes seen takes play again.
    /// </summary>
    public static bool IsReplayStory = false;

    /// <summary>
    /// Deserializes the asset's text with JsonFx into a JSONTake.
    /// </summary>
    public static JSONTake DeserializeJson(TextAsset iAsset_JsonTake)
    {
        return JsonFx.Json.JsonReader.Deserialize<JSONTake>(iAsset_JsonTake.ToString());
    }

    private void AssetLoad(String iResource_AssetName, Action<UnityEngine.Object> iAssetObj)
    {
        Singleton<AssetCreatorModule>.Ins.Load(iResource_AssetName, iAssetObj);
    }

    /// <summary>
    /// An asset counts as present when AssetRowModule resolves it to any type other than None.
    /// </summary>
    private bool IsCheckProjectAssetPass(String iAsset)
    {
        AssetRowModule.eAssetType _outType;

        m_assetRowModule.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(iAsset, out _outType);

        return _outType != AssetRowModule.eAssetType.None;
    }

    /// <summary>
    /// Returns null on a miss, so GetGO and GetAudioClip can use Unity's bool test.
    /// </summary>
    private T FindTargetFormCacheDic<T>(Dictionary<string, T> iCache_Dic, string iResourceKey) where T : UnityEngine.Object
    {
        T _out;
        if (iCache_Dic.TryGetValue(iResourceKey, out _out))
        {
            return _out;
        }

        return null;
    }

    /// <summary>
    /// Any call after the first resets the active player to the picture-based one, undoing a
    /// tutorial selection.
    /// </summary>
    private void CheckStorySystem()
    {
        if (m_StoryPlayerIntFas != null)
        {
            SetStorySystem();
        }
    }

    /// <summary>
    /// Always selects the picture-based player.
    /// </summary>
    private void SetStorySystem()
    {
        m_StoryPlayerIntFas = m_TwoDimensionPlayer;
    }

    public void PlayStoryBeforeBattle(String iResource_TakeName, Action iOverStoryCallback)
    {
        // While another story plays, the request leaves it and the take's seen mark alone and goes on at once.
        if (IsStoryPlaying()) { iOverStoryCallback(); return; }
        m_isUseClickPushStory = true;
        m_ePlayStoryType = ePlayStoryType.Font;

        CheckStorySystem();
        PlayStory(iResource_TakeName, iOverStoryCallback);
    }

    public void PlayStoryAfterBattle(String iResource_TakeName, Action iOverStoryCallback)
    {
        if (IsStoryPlaying()) { iOverStoryCallback(); return; }
        m_isUseClickPushStory = true;
        m_ePlayStoryType = ePlayStoryType.Rear;

        CheckStorySystem();
        PlayStory(iResource_TakeName, iOverStoryCallback);
    }

    /// <summary>
    /// The loading tip is shown before the seen and playing checks in PlayStory.
    /// </summary>
    public void PlayStoryIndependently(String iResource_TakeName, Action iOverStoryCallback)
    {
        if (IsStoryPlaying()) { iOverStoryCallback(); return; }
        m_isUseClickPushStory = true;
        m_ePlayStoryType = ePlayStoryType.Single;

        Singleton<LoadingViewModule>.Ins.TipLoading(true);

        CheckStorySystem();
        PlayStory(iResource_TakeName, iOverStoryCallback);
    }

    public void PlayTeachingTakeList(List<TeachDialogue> iList__list_TeachDialogue, Action iCallBack)
    {
        // Also marks a story as playing; a second tutorial request is refused while one runs.
        if (StoryPlaying()) { return; }

        // Tutorials bypass the seen-take check and go straight to the tween player.
        m_isUseClickPushStory = false;
        m_ePlayStoryType = ePlayStoryType.Tutorial;
        m_StoryPlayerIntFas = m_AMTweenPlayer;
        m_StoryPlayerIntFas.OnSetting_Teaching(iList__list_TeachDialogue, iCallBack);
    }

    /// <summary>
    /// Artist needs no AMTween animation, just images placed together.
    /// </summary>
    public void PlayStoryBattleTutorial(String iResource_TakeName, Action iOverStoryCallback)
    {
        // Touches neither the playing flag nor the play type; it only creates the hint UI and ends
        // through its own coroutines.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iResource_TakeName, (iUI_GO) =>
        {
            Transform _root = iUI_GO.transform;
            _root.Find_Enhance("DialogText").SetText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.GuideSentence.story_tutorial));
            Animator _animator = _root.Find_Enhance("DialogSpr").GetComponent<Animator>();
            GameObject _clickBg = _root.Find_Enhance("bg").gameObject;
            Image _click_Image = _clickBg.GetComponent<Image>();

            // The first click disables further clicks at once, plays the "Out" animation, then
            // ends after the wait.
            _clickBg.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                _click_Image.raycastTarget = false;
                _animator.Play("Out");
                StartCoroutine(WaitTimeToEndTutorial(iUI_GO, iOverStoryCallback));
            };

            StartCoroutine(WaitTimeToStayTutorial(_click_Image));
        });
    }
	
	/// <summary>
	/// The 1.5 s wait lets the "Out" animation finish before the UI is destroyed.
	/// </summary>
	IEnumerator WaitTimeToEndTutorial(GameObject iDialogueUI, Action iOverStoryCallback)
    {
        yield return new WaitForSeconds(1.5f);

        Destroy(iDialogueUI);

        iOverStoryCallback();
    }

    /// <summary>
    /// Clicks are blocked for the first 1.5 s so the hint cannot be dismissed at once.
    /// </summary>
    IEnumerator WaitTimeToStayTutorial(Image iClick_Bg)
    {
        iClick_Bg.raycastTarget = false;
        yield return new WaitForSeconds(1.5f);

        iClick_Bg.raycastTarget = true;
    }

    /// <summary>
    /// Keeps the current player because CheckStorySystem is not called, and the caller gets no end
    /// notice.
    /// </summary>
    public void PlayStoryDynamicDialog(String iResource_TakeName, Func<string> iFuncOnClickDialog)
    {
        if (IsStoryPlaying()) { return; }
        m_ePlayStoryType = ePlayStoryType.DynamicDialog;
        m_func_OnClickDialog = iFuncOnClickDialog;
        // Dynamic dialogs pass an empty callback since they end only by other calls.
        PlayStory(iResource_TakeName, () => {;});
    }

    /// <summary>
    /// Also keeps the current player; later takes are chosen by the supplied function on each
    /// click.
    /// </summary>
    public void PlayStorySwitcher(String iResource_TakeName, Func<string> iFuncOnClickPlayTakeName, Action iOverStoryCallback)
    {
        if (IsStoryPlaying()) { iOverStoryCallback(); return; }
        m_ePlayStoryType = ePlayStoryType.Switcher;
        m_func_OnClickPlayNextTake = iFuncOnClickPlayTakeName;
        PlayStory(iResource_TakeName, iOverStoryCallback);
    }

    private void PlayStory(String iResource_TakeName, Action iPlayOverCallback)
    {
        // Single stories always play, even when already seen; every other type plays only if the
        // take name is new or IsReplayStory is set.
        if (IsPlayStory(iResource_TakeName) ||  m_ePlayStoryType == ePlayStoryType.Single)
        {
            // This call also claims the playing flag, so it must come after the seen check and
            // before OnSetting.
            if (StoryPlaying()) { return; }
            // If the flag was already set, nothing plays and no callback runs, though the take has
            // already been marked seen.
            m_StoryPlayerIntFas.OnSetting(iResource_TakeName, iPlayOverCallback);
        }
        else
        {
            // A take already seen ends at once through its callback.
            if (iPlayOverCallback != null) { iPlayOverCallback(); }
        }
    }

    /// <summary>
    /// Test-and-set: returns the previous flag and always leaves it true, so the first caller
    /// proceeds and later callers are refused until StoryPlayOver clears it.
    /// </summary>
    private bool StoryPlaying()
    {
        var _playCache = m_isStoryPlaying;
        m_isStoryPlaying = true;
        return _playCache;
    }

    /// <summary>
    /// For example, with a seen list ["a","c"] a request for "b" is not found, so it is added, the
    /// list sorted to ["a","b","c"] and saved, and the call returns true; a second request for "b"
    /// returns false unless IsReplayStory is set.
    /// </summary>
    private bool IsPlayStory(String iResource_TakeName)
    {
        // If dialogue has been played, skip this dialogue.
        bool _isExist;
        if (m_list_haveBeenPlayedStoryTake == null)
        {
            // Read from PlayerPrefs only once, then kept in memory.
            m_list_haveBeenPlayedStoryTake = new List<string>(Singleton<PlayerPrefsModule>.Ins.GetStringArray(KEY_SaveStoryTakeName));
        }

        // BinarySearch is only valid because the list is re-sorted after every insert below;
        // loading from prefs assumes the stored array was saved sorted.
        int _resourceIndex = m_list_haveBeenPlayedStoryTake.BinarySearch(iResource_TakeName);
        _isExist = _resourceIndex >= 0;

        // Marking the take as seen happens before playback starts, so a story interrupted midway
        // still counts as seen next time.
        if (_isExist == false)
        {
            m_list_haveBeenPlayedStoryTake.Add(iResource_TakeName);
            m_list_haveBeenPlayedStoryTake.Sort();
            Singleton<PlayerPrefsModule>.Ins.SetStringArray(KEY_SaveStoryTakeName, m_list_haveBeenPlayedStoryTake.ToArray());
        }

        // Replay mode still records the take as seen; it only overrides the result.
        if (IsReplayStory)
        {
            return true;
        }

        return _isExist == false;
    }

    public void OnClickEvent_PushStory()
    {
        m_StoryPlayerIntFas.OnClickEvent_PushStory();
    }

    public bool IsUseClickPushStory()
    {
        return m_isUseClickPushStory;
    }

    public bool IsStoryPlaying()
    {
        return m_isStoryPlaying;
    }

    public bool IsOnTutorial()
    {
        return m_ePlayStoryType == ePlayStoryType.Tutorial;
    }

    /// <summary>
    /// True only for Font and Rear.
    /// </summary>
    public bool IsNeedSaveStoryTakeName()
    {
        return m_ePlayStoryType == ePlayStoryType.Font
            || m_ePlayStoryType == ePlayStoryType.Rear;
    }

    public bool IsShowSkipBtn()
    {
        if (m_ePlayStoryType == ePlayStoryType.Tutorial
            || m_ePlayStoryType == ePlayStoryType.BattleTutorial)
        {
            return false;
        }

        if (Singleton<TeachingModule>.isSingletonExist())
        {
            // Skip is hidden during the teaching step with this ID and when no teaching module
            // exists.
            return Singleton<TeachingModule>.Ins.GetCurrentTeachingID() != 890000001;
        }

        return false;
    }

    /// <summary>
    /// These accessors cast the active player and throw unless the tween player is selected.
    /// </summary>
    public String GetTutorialText()
    {
        return ((AMTWeenPlayer)m_StoryPlayerIntFas).GetTutorialText();
    }

    /// <summary>
    /// Loads and parses the take only to report its scene name, which may be null or empty; nothing
    /// plays.
    /// </summary>
    public void GetTakeSceneName(string iResource_TakeName, Action<String> iCallBack_Resource_SceneName)
    {
        AssetLoad(iResource_TakeName, (iTakeResourceObj) =>
        {
            TextAsset _takeAsset = (TextAsset)iTakeResourceObj;
            JSONTake _Take = JsonFx.Json.JsonReader.Deserialize<JSONTake>(_takeAsset.ToString());
            iCallBack_Resource_SceneName(_Take.sceneSeting.SceneName);
        });
    }

    /// <summary>
    /// Called by a player once it is ready; background music is paused except in tutorials and
    /// resumed in OnComeBackToSceneSetting.
    /// </summary>
    public void StartPlayStroy()
    {
        if(IsOnTutorial() == false)
        {
            Singleton<SoundModule>.Ins.PauseBGM();
        }

        m_StoryPlayerIntFas.StartPlay();
    }

    public void SkipStory()
    {
        m_StoryPlayerIntFas.OnSkipStory();
    }

    /// <summary>
    /// The mode changes before the skip, so the player already sees BreakStory through ePlayType.
    /// </summary>
    public void BreakStory()
    {
        m_ePlayStoryType = ePlayStoryType.BreakStory;
        SkipStory();
    }

    public void CloseAllTeachingTakeObj()
    {
        ((AMTWeenPlayer)m_StoryPlayerIntFas).CloseAllTeachingTakeObj();
    }

    /// <summary>
    /// Clears the flag and the material and sprite maps; both players call it when a story ends.
    /// </summary>
    private void StoryPlayOver()
    {
        m_isStoryPlaying = false;
        storyMat.Clear();
        storySpr.Clear();
    }

    public void SetDialogHash(Hashtable iDialogHash)
    {
        ((AMTWeenPlayer)m_StoryPlayerIntFas).SetDialogHash(iDialogHash);
    }

    /// <summary>
    /// Looks in the tween player's current cache; false for a missing ID and for a destroyed
    /// object.
    /// </summary>
    public bool GetGO(string iID, out GameObject go)
    {
        go = FindTargetFormCacheDic(((AMTWeenPlayer)m_StoryPlayerIntFas).GetDiction_CacheGO(), iID);
        if (go) { return true; }

        return false;
    }

    public bool GetAudioClip(string iID, out AudioClip go)
    {
        go = FindTargetFormCacheDic(((AMTWeenPlayer)m_StoryPlayerIntFas).GetDiction_CacheAudio(), iID);
        if (go) { return true; }

        return false;
    }

    public void TweenListPlayOver()
    {
        ((AMTWeenPlayer)m_StoryPlayerIntFas).TweenListPlayOver();
    }

    public void OnCacheStoryBlockSetting(Hashtable iActionTable, AMTween iAMTween)
    {
        ((AMTWeenPlayer)m_StoryPlayerIntFas).OnCacheStoryBlockSetting(iActionTable, iAMTween);
    }

    public void OnAutoPushStoryBlock()
    {
        ((AMTWeenPlayer)m_StoryPlayerIntFas).OnAutoPushStoryBlock();
    }

    public bool IsExistStory(string iStoryID)   
    {               
        // The null setting name means no story and never reaches a player.
        if(iStoryID.Equals(RPS_Const.NullDataOnSetting.ToString()) == false)
        {
            // With a player already set, this resets to the picture-based one, so existence is
            // checked against the StoryData settings.
            CheckStorySystem();
            return  m_StoryPlayerIntFas.IsExistStory(iStoryID);
        }
        return false;
    }
}
