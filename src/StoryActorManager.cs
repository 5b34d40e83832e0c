using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The actors of a story: loads one actor per role that stands on a line (StoryData.left/right),
/// shows the line's actors on their side, lights the speaker, and lets the line's exits leave.
/// Each step reports its end to Story_PerformUI.
/// </summary>
public class StoryActorManager : SubUIBase
{
    private Story_PerformUI m_story_PerformUI;

    /// <summary>
    /// The side roots, children named after StoryEnum.eDirect.
    /// </summary>
    private GameObject[] m_root_Direct;
    private Dictionary<int, StoryActor> m_dic_Actor;
    private int m_count_Wait;

    private Story_PerformUI PerformUI
    {
        get
        {
            if (m_story_PerformUI == null)
            {
                m_story_PerformUI = m_underWhichMainUI as Story_PerformUI;
            }
            return m_story_PerformUI;
        }
    }

    /// <summary>
    /// Loads the actor of every role on the story's lines; reports ready once all loads answered
    /// (a role without setting or asset is skipped).
    /// </summary>
    public void OnInitialSetting()
    {
        m_root_Direct = GetGOs(transform, Enum.GetNames(typeof(StoryEnum.eDirect)));
        m_dic_Actor = new Dictionary<int, StoryActor>();

        List<int> _roleIDs = PerformUI.List_StorySetting
            .SelectMany(iSetting => new int[] { iSetting.left, iSetting.right })
            .Where(iRoleID => !RPSUtility.Logic.IsFieldNull(iRoleID.ToString()))
            .Distinct().ToList();

        int _count_Load = _roleIDs.Count;
        if (_count_Load == 0)
        {
            PerformUI.ReduceWaitSystem(this);
            return;
        }

        foreach (int _roleID in _roleIDs)
        {
            int _id = _roleID;
            RoleInfoData _roleSetting = RPSUtility.Logic.GetRoleInfoData(_id);
            if (_roleSetting == null)
            {
                Debug.LogWarning("StoryActorManager.OnInitialSetting()：角色「ID = " + _id + "」不在 RoleInfoData 內");
                if (--_count_Load == 0) PerformUI.ReduceWaitSystem(this);
                continue;
            }

            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_roleSetting.cg_assetId, iActorGO =>
            {
                if (iActorGO != null)
                {
                    iActorGO.SetActive(false);
                    Utility.AddChild(iActorGO, gameObject, false);
                    m_dic_Actor[_id] = iActorGO.AddComponent<StoryActor>();
                }
                if (--_count_Load == 0)
                {
                    PerformUI.ReduceWaitSystem(this);
                }
            }, true);
        }
    }

    /// <summary>
    /// Shows the current line's actors on their sides and hides the others; the speaker takes the
    /// line's dynamic and full brightness. Reports ActorEnd when every entrance is over.
    /// </summary>
    public void ShowActor()
    {
        StoryData _story = PerformUI.CurrentStory;
        HideActorsExcept(_story.left, _story.right);

        List<KeyValuePair<StoryActor, ActorDetail>> _shows = new List<KeyValuePair<StoryActor, ActorDetail>>();
        AddShow(_shows, _story, _story.left, StoryEnum.eDirect.Left);
        AddShow(_shows, _story, _story.right, StoryEnum.eDirect.Right);

        m_count_Wait = _shows.Count;
        if (m_count_Wait == 0)
        {
            PerformUI.ToState_ActorEnd();
            return;
        }
        foreach (var _show in _shows)
        {
            _show.Key.ShowActor(_show.Value, () =>
            {
                if (--m_count_Wait == 0) PerformUI.ToState_ActorEnd();
            });
        }
    }

    /// <summary>
    /// Lights the speaker of the current line and dims the other shown actors.
    /// </summary>
    public void PlaySpeaker()
    {
        StoryData _story = PerformUI.CurrentStory;
        foreach (var _actor in m_dic_Actor)
        {
            if (!_actor.Value.gameObject.activeSelf) continue;
            if (_actor.Key == _story.speaker) _actor.Value.SetActorState_Speaking();
            else _actor.Value.SetActorState_StandBy();
        }
    }

    /// <summary>
    /// The shown actors listed in the line's exits leave; reports ActorExitEnd when all are gone.
    /// </summary>
    public void ActorExit()
    {
        StoryData _story = PerformUI.CurrentStory;
        List<StoryActor> _exits = new List<StoryActor>();
        if (_story.exits != null)
        {
            foreach (int _roleID in _story.exits)
            {
                StoryActor _actor;
                if (m_dic_Actor.TryGetValue(_roleID, out _actor) && _actor.gameObject.activeSelf && !_exits.Contains(_actor))
                {
                    _exits.Add(_actor);
                }
            }
        }

        m_count_Wait = _exits.Count;
        if (m_count_Wait == 0)
        {
            PerformUI.ToState_ActorExixtEnd();
            return;
        }
        foreach (StoryActor _actor in _exits)
        {
            _actor.ActorExit(() =>
            {
                if (--m_count_Wait == 0) PerformUI.ToState_ActorExixtEnd();
            });
        }
    }

    /// <summary>
    /// Hides every actor at the end of the story.
    /// </summary>
    public void Close()
    {
        if (m_dic_Actor == null) return;
        foreach (StoryActor _actor in m_dic_Actor.Values)
        {
            _actor.StopAllCoroutines();
            _actor.gameObject.SetActive(false);
        }
    }

    private void AddShow(List<KeyValuePair<StoryActor, ActorDetail>> iShows, StoryData iStory, int iRoleID, StoryEnum.eDirect ieDirect)
    {
        StoryActor _actor;
        if (!m_dic_Actor.TryGetValue(iRoleID, out _actor)) return;

        Utility.AddChild(_actor.gameObject, m_root_Direct[(int)ieDirect], false);
        bool _isSpeaker = iRoleID == iStory.speaker;
        iShows.Add(new KeyValuePair<StoryActor, ActorDetail>(_actor, new ActorDetail()
        {
            RoleID = iRoleID,
            Direct = ieDirect,
            Dynamic = _isSpeaker ? iStory.dynamic : (int)StoryEnum.eDynamic.None,
            eBrightness = _isSpeaker ? StoryEnum.eBrightness.Normal : StoryEnum.eBrightness.BlackAlpha,
        }));
    }

    private void HideActorsExcept(int iLeftID, int iRightID)
    {
        foreach (var _actor in m_dic_Actor)
        {
            if (_actor.Key != iLeftID && _actor.Key != iRightID)
            {
                _actor.Value.gameObject.SetActive(false);
            }
        }
    }
}
