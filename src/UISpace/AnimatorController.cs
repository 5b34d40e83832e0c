/*
 * Plays states from a fixed name list on either an Animator or a legacy Animation and reports when
 * they finish. A play request resolves a name to its list index, starts the state, then starts
 * coroutines through TeldatiaThread that wait the clip length to raise DoOverAction and a one-shot
 * end action, and optionally an earlier target action. m_isPlaying is set while a state runs and
 * gates PlayCantDoubleHit; coroutines stop once both animation references read as null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UISpace
{
    /// <summary>
    /// Animation/Animator Controller
    /// </summary>
    public class AnimatorController
    {
        /// <summary>
        /// do over action.(string:Attack/Craft..., byte:Index)
        /// </summary>
        public event System.Action<string, byte> DoOverAction;

        /// <summary>
        /// Each constructor sets only one of these; a null m_animator selects the Animation path in
        /// playback and state checks.
        /// </summary>
        private UnityEngine.Animator m_animator;
        private UnityEngine.Animation m_animation;

        /// <summary>
        /// State names in play order; a state's position is the index reported to callbacks, stored
        /// as a byte, so positions past 255 wrap (300 becomes 44).
        /// </summary>
        string[] m_aryOfBroadcastDetailList;
        private byte m_indexOfPlayList;
        string m_playState;
        private float m_lengthOfWaitTime;
        /// <summary>
        /// Fraction of the clip length before m_doTargetAction runs; 1 means at the clip's end.
        /// </summary>
        private float m_doOverActionCallbackTimingRate = 1;
        System.Action m_playerOverAction;
        System.Action<string, int> m_doTargetAction;

        bool m_isPlaying;

        int m_currentLayer;

        public AnimatorController(Animator targetAnimator, string[] broadcastDetailList)
        {
            m_animator = targetAnimator;
            m_aryOfBroadcastDetailList = broadcastDetailList;
        }
        public AnimatorController(Animation targetAnimation, string[] broadcastDetailList)
        {
            m_animation = targetAnimation;
            m_aryOfBroadcastDetailList = broadcastDetailList;
        }


        public void PlayListOf(string playState)
        {
            byte playIdx;
            // An unknown name is logged by the lookup and nothing plays.
            if (IsGetIndexAtPlayList(playState, out playIdx))
                PlayListOf(playIdx);
        }
        public void PlayListOf(int iIndex)
        {
            Play_UseCrossFade(iIndex, 0);
        }
        public void PlayListOf(string playState, float second)
        {
            byte playIdx;
            if (IsGetIndexAtPlayList(playState, out playIdx))
                PlayListOf(playIdx, second);
        }
        public void PlayListOf(int index, float second)
        {
            // The index is not checked until the delay ends and play is attempted.
            TeldatiaThread.Start(DelayPlay(index, second));
        }
        public void PlayListOf(int iIndex, System.Action iPlayerOverAction)
        {
            // Replaces any pending one-shot end action.
            m_playerOverAction = iPlayerOverAction;
            PlayListOf(iIndex);
        }
        public void PlayCrossFade(int iIndex, float iCrossFadeTime)
        {
            Play_UseCrossFade(iIndex, iCrossFadeTime);
        }
        public void PlayCantDoubleHit(int iIndex, System.Action iPlayerOverAction)
        {
            // Refuses while a previous play is still marked running; the flag clears when its end
            // timer fires or Set_CanHit is called.
            if (!m_isPlaying)
            {
                m_playerOverAction = iPlayerOverAction;
                PlayListOf(iIndex);
            }
            else
                Debug.LogWarning("DoubleHit");
        }
        public bool IsNameState(string state)
        {
            if (m_animation != null)
            {
                // The Animation path compares against the component's default clip, while the
                // Animator path checks layer 0 only.
                return m_animation.clip.name.Equals(state);
            }

            return m_animator.GetCurrentAnimatorStateInfo(0).IsName(state);
        }
        public bool IsSameAnimator(UnityEngine.Animator iAnimator)
        {
            return m_animator == iAnimator;
        }
        public void Set_CanHit()
        {
            m_isPlaying = false;
        }
        /// <summary>
        /// idx:(0.0~1.0).播放Clip時的進度為：iTimeRate/每次該Clip播放完一次累加iTimeRate=1.
        /// 當clip播放進度時，進度累加1後執行iDoTargetAction
        /// </summary>
        /// <param name="iTimeRate"> 0 &lt; the Param &lt;= 1</param>
        public void SetTiming_DoTargetAction(float iTimeRate, System.Action<string, int> iDoTargetAction)
        {
            // Rate 0.5 on a 2 s clip runs the target action 1 s after the clip length is known; 0
            // and values above 1 are refused.
            if (iTimeRate > 1 || iTimeRate <= 0)
            {
                Debug.LogError("Error Time Rate : " + iTimeRate + " (0 < iTimeRate <= 1)");
                return;
            }
            m_doOverActionCallbackTimingRate = iTimeRate;
            m_doTargetAction = iDoTargetAction;
        }
        public void ClearOverAction()
        {
            // Removes every subscriber, not only one.
            DoOverAction = null;
        }


        bool IsGetIndexAtPlayList(string playState, out byte idx)
        {
            // Linear search for the first equal name; a miss leaves idx equal to the length. With
            // { "Idle", "Attack" }, "Attack" gives 1 and "Run" gives 2, which fails.
            idx = 0;
            foreach (var item in m_aryOfBroadcastDetailList)
            {
                if (item.Equals(playState))
                    break;
                idx++;
            }
            var isExist = idx < m_aryOfBroadcastDetailList.Length;
            if (!isExist)
                Debug.LogError("playState : " + playState + " 不存在於播放清單中");
            return isExist;
        }

        System.Collections.IEnumerator DelayPlay(int index, float second)
        {
            yield return new WaitForSeconds(second);

            // Skips the play when both components were destroyed during the wait.
            if (IsRelease())
                yield break;

            PlayListOf(index);
        }

        void Play_UseCrossFade(int index, float iCrossFate)
        {
            if (index >= m_aryOfBroadcastDetailList.Length || index < 0)
            {
                Debug.LogError("Index is Error index : " + index + " For BroadcastDetailList length!!");
                return;
            }

            m_playState = m_aryOfBroadcastDetailList[index];
            m_indexOfPlayList = (byte)index;

            if (m_animator != null)
            {
                if (m_animator.isActiveAndEnabled)
                {
                    // Picks the first layer that contains the state; if none does, m_isPlaying
                    // ends false and nothing plays. An inactive Animator plays nothing and leaves
                    // m_isPlaying unchanged.
                    for (int layIdx = 0; layIdx < m_animator.layerCount; ++layIdx)
                    {
                        m_isPlaying = m_animator.HasState(layIdx, Animator.StringToHash(m_playState));
                        if (m_isPlaying)
                        {
                            m_currentLayer = layIdx;
                            break;
                        }
                    }

                    if (m_isPlaying)
                    {
                        m_animator.CrossFade(m_playState, iCrossFate);
                        TeldatiaThread.Start(AnimatorCoroutine());
                    }
                }
            }
            else
            {
                // Legacy Animation plays at once, with no cross-fade, and its timers start in the
                // same call.
                m_isPlaying = true;
                m_animation.Play(m_playState);
                AnimationCoroutine();
            }

        }

        IEnumerator AnimatorCoroutine()
        {
            // Polls each frame until the requested state is the layer's current one, then reads
            // its clip length one frame later; if no clip info is returned, the previous length is
            // reused.
            while (true)
            {
                if (!m_animator.GetCurrentAnimatorStateInfo(m_currentLayer).IsName(m_playState))
                {
                    yield return null;
                    if (IsRelease())
                    {
                        yield break;
                    }
                }
                else
                {
                    yield return null;
                    if (IsRelease())
                    {
                        yield break;
                    }
                    if (m_animator.GetCurrentAnimatorClipInfo(m_currentLayer).Length > 0)
                    {
                        m_lengthOfWaitTime = m_animator.GetCurrentAnimatorClipInfo(m_currentLayer)[0].clip.length;
                    }
                    break;
                }
            }
            
            try
            {
                if (m_doTargetAction != null)
                {
                    TeldatiaThread.Start(WaitToDoTargetAction());
                }

                TeldatiaThread.Start(WaitAnimaEndTime());
            }
            catch (System.Exception ex)
            {
                Debug.LogError("在執行 AnimatorController 的call back時catch到exception : " + ex + "，請檢察給DoOverAction 或 初始化時給定參數iPlayerOverAction的邏輯");
            }
        }
        void AnimationCoroutine()
        {
            m_lengthOfWaitTime = m_animation.GetClip(m_playState).length;
            if (m_doTargetAction != null)
                TeldatiaThread.Start(WaitToDoTargetAction());
            TeldatiaThread.Start(WaitAnimaEndTime());
        }

        IEnumerator WaitAnimaEndTime()
        {
            // State and index are captured before waiting, so a later play does not change what
            // this timer reports.
            string _state = m_playState;
            byte _idx = m_indexOfPlayList;
            yield return new WaitForSeconds(m_lengthOfWaitTime);

            if (IsRelease())
                yield break;

            m_isPlaying = false;
            if (DoOverAction != null)
                DoOverAction(_state, _idx);
            if (m_playerOverAction != null)
            {
                var overAction = m_playerOverAction;
                // The one-shot end action is dropped before it runs; DoOverAction listeners stay
                // until ClearOverAction.
                m_playerOverAction = null;
                // Clearing before the call lets overAction register a new one-shot action without
                // losing it.
                overAction();
            }
        }
        IEnumerator WaitToDoTargetAction()
        {
            string _state = m_playState;
            byte _idx = m_indexOfPlayList;
            // A 2 s clip with rate 0.25 waits 0.5 s.
            yield return new WaitForSeconds(m_lengthOfWaitTime * m_doOverActionCallbackTimingRate);
            if (IsRelease())
                yield break;
            m_doTargetAction(_state, _idx);
        }

        bool IsRelease()
        {
            // Unity's null check is also true for destroyed objects, so destroying the component
            // in use ends pending coroutines.
            return m_animator == null && m_animation == null;
        }
    }

}
