/*
 * Builds small AI state machines in code, hands a copy of each to a fighter and steps it frame by
 * frame to check counters, flags, state changes, breaking actions, weighted draws and battle-time
 * pauses. The last test runs the first stage's boss instead. AddFighter loads the tables and adds
 * a hidden-NPC actor. Group, Make and the condition and action helpers assemble the asset's
 * pieces. Step drives the AI the way the actor's update would. AddAIManager has to run before
 * Step, because Step reads actorData.AI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// An AI state machine built as its .asset would be (AI_StateManager, states, condition and action groups),
// given to a fighter the way ActorData.AddAIManager gives it, and stepped through AI_Controller as Actor.Update does.
[Collection("engine")]
public class AiTests
{
    static Actor AddFighter()
    {
        // The load must report full progress (1f) before any actor is added, or the fighter's data
        // tables would be incomplete.
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());
        return Singleton<ActorController>.Ins.AddActorToGO(new GameObject("fighter"), eBattleTeam.T_HidenNpc, 0, 0);
    }

    /// <summary>
    /// Each group holds one condition and a single action group, and that action group holds every
    /// given action in the given order.
    /// </summary>
    static AI_GroupCondition Group(AI_BaseCondition condition, params AI_BaseAction[] actions)
    {
        AI_GroupCondition group = new AI_GroupCondition();
        group.Conditions.Add(condition);
        AI_GroupAction all = new AI_GroupAction();
        all.AIActions.AddRange(actions);
        group.ActionGroup.Add(all);
        return group;
    }

    /// <summary>
    /// Conditions and actions are ScriptableObjects, so they are made with CreateInstance rather
    /// than new, and the callback sets their fields before use.
    /// </summary>
    static T Make<T>(System.Action<T> set) where T : ScriptableObject
    {
        T item = ScriptableObject.CreateInstance<T>();
        set(item);
        return item;
    }

    /// <summary>
    /// As the tests use it, CounterIs(Counter_1, LessThan, 2) holds while Counter_1 is 0 or 1, so a
    /// Count(Counter_1, 1) paired with it stops the counter at 2.
    /// </summary>
    static AI_C_Counter CounterIs(AI_Enum.eCounterType counter, AI_Enum.eCompareFuc compare, int count)
    {
        return Make<AI_C_Counter>(c => { c.CounterType = counter; c.CompareFuc = compare; c.NeedCheckCount = count; });
    }

    static AI_C_Flag FlagIs(AI_Enum.eStateFlagType flag, AI_Enum.eTrueOrFlaseType status)
    {
        return Make<AI_C_Flag>(c => { c.FlagType = flag; c.NeedCheckStatus = status; });
    }

    static AI_A_Counter Count(AI_Enum.eCounterType counter, int add)
    {
        return Make<AI_A_Counter>(a => { a.CounterType = counter; a.NeedAddCount = add; });
    }

    // Steps the AI once a frame, as Actor.Update does for an AI fighter ready to attack.
    static void Step(Actor actor, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // The AI decides first and the engine frame runs after it, so whatever an action
            // starts, such as a skill or a delay, plays out before the next decision.
            actor.actorData.AI.UpdateAIStep();
            EngineHost.Step();
        }
    }

    [Fact]
    public void A_counter_condition_leads_to_a_cast_skill_action_and_once_the_fighter_answers_to_the_next_state()
    {
        Actor actor = AddFighter();
        List<string> logs = new List<string>();
        Application.LogCallback listen = (text, stack, type) => logs.Add(text);
        // The fighter's refusal to cast outside a fight shows up only as a log line, so the test
        // captures logs to prove the cast was asked for.
        Application.logMessageReceivedThreaded += listen;
        try
        {
            // State 1: count up to 2, then cast the active skill and set a flag; with the flag set, go to state 2.
            AI_State first = new AI_State { IsDefaultState = true, AI_StateNum = 1 };
            // Trace: the first group raises Counter_1 from 0 to 2 over two steps. The second group
            // then casts and sets Flag_1, and the third sees the flag and switches to state 2.
            first.All_Conditions.Add(Group(CounterIs(AI_Enum.eCounterType.Counter_1, AI_Enum.eCompareFuc.LessThan, 2),
                Count(AI_Enum.eCounterType.Counter_1, 1)));
            first.All_Conditions.Add(Group(CounterIs(AI_Enum.eCounterType.Counter_1, AI_Enum.eCompareFuc.MoreAndEqual, 2),
                Make<AI_A_CastSkill>(a => a.UseSkillType = SkillEnum.eSkillType.active),
                Make<AI_A_SetFlag>(a => { a.FlagType = AI_Enum.eStateFlagType.Flag_1; a.NeedSetStatus = AI_Enum.eTrueOrFlaseType.True; })));
            first.All_Conditions.Add(Group(FlagIs(AI_Enum.eStateFlagType.Flag_1, AI_Enum.eTrueOrFlaseType.True),
                Make<AI_A_ChangeState>(a => a.StateNum = 2)));
            // State 2: counts on Counter_2.
            AI_State second = new AI_State { AI_StateNum = 2 };
            // Flag_1 stays set after the state change, so state 2 counts on Counter_2 each time it
            // is stepped.
            second.All_Conditions.Add(Group(FlagIs(AI_Enum.eStateFlagType.Flag_1, AI_Enum.eTrueOrFlaseType.True),
                Count(AI_Enum.eCounterType.Counter_2, 1)));
            AI_StateManager asset = ScriptableObject.CreateInstance<AI_StateManager>();
            asset.All_AIState.Add(first);
            asset.All_AIState.Add(second);

            // The fighter runs on an instantiated copy, so counters and flags are read from the
            // manager the fighter holds, not from the asset itself.
            actor.actorData.AddAIManager(Object.Instantiate(asset));
            AI_StateManager manager = actor.actorData.AI.AI_Manager;
            Step(actor, 30);

            Assert.Equal(2, manager.GetCounterCount(AI_Enum.eCounterType.Counter_1));
            Assert.True(manager.GetFlagStatus(AI_Enum.eStateFlagType.Flag_1));
            // The fighter was asked to cast (outside the fight it refuses, and answers so the AI goes on).
            Assert.Contains(logs, l => l.Contains("非戰鬥是不給放技能"));
            // The range allows any number of state-2 steps from one up to all 30 frames.
            Assert.InRange(manager.GetCounterCount(AI_Enum.eCounterType.Counter_2), 1, 30);
        }
        finally
        {
            // Removed in finally so that no later test's logs land in this list.
            Application.logMessageReceivedThreaded -= listen;
        }
    }

    /// <summary>
    /// Builds a single default state numbered 1 that holds the given groups in order.
    /// </summary>
    static AI_StateManager Asset(params AI_GroupCondition[] groups)
    {
        AI_State state = new AI_State { IsDefaultState = true, AI_StateNum = 1 };
        state.All_Conditions.AddRange(groups);
        AI_StateManager asset = ScriptableObject.CreateInstance<AI_StateManager>();
        asset.All_AIState.Add(state);
        return asset;
    }

    [Fact]
    public void An_action_that_breaks_sends_its_state_back_to_the_first_group_so_the_later_groups_never_run()
    {
        Actor actor = AddFighter();
        AI_A_Counter breaking = Count(AI_Enum.eCounterType.Counter_2, 1);
        breaking.NeedBreak = true;
        // The flag is never set here, so this condition holds on every step.
        AI_C_Flag unset = FlagIs(AI_Enum.eStateFlagType.Flag_1, AI_Enum.eTrueOrFlaseType.False);
        // The third group gets its own instantiated copy of the flag condition, so it does not
        // share an object with the second.
        actor.actorData.AddAIManager(Object.Instantiate(Asset(
            Group(CounterIs(AI_Enum.eCounterType.Counter_1, AI_Enum.eCompareFuc.LessThan, 3), Count(AI_Enum.eCounterType.Counter_1, 1)),
            Group(unset, breaking),
            Group(Object.Instantiate(unset), Count(AI_Enum.eCounterType.Counter_3, 1)))));
        AI_StateManager manager = actor.actorData.AI.AI_Manager;
        Step(actor, 40);

        // Counter_1 stops at 3 because its LessThan 3 condition fails once it reaches 3.
        Assert.Equal(3, manager.GetCounterCount(AI_Enum.eCounterType.Counter_1));
        // The breaking action sends the state back to the first group on each step, so Counter_2
        // keeps rising while Counter_3 stays at 0.
        Assert.True(manager.GetCounterCount(AI_Enum.eCounterType.Counter_2) > 3);
        Assert.Equal(0, manager.GetCounterCount(AI_Enum.eCounterType.Counter_3));
    }

    [Fact]
    public void After_the_battle_time_a_pausing_delay_holds_every_other_fighters_time_group_until_it_ends()
    {
        Actor actor = AddFighter();
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        // Pausing other fighters goes through the battle's time-group controller, so one has to
        // exist before the fighters get their time groups.
        battle.TimeGroupController = new GameObject("BattleResRoot").AddComponent<SWP_TimeGroupController>();
        Actor other = Singleton<ActorController>.Ins.AddActorToGO(new GameObject("other"), eBattleTeam.T_HidenNpc, 1, 1);
        SWP_TimedGameObject mine = Singleton<ActorController>.Ins.AddTimeGroupToGO(actor.gameObject, actor, true);
        SWP_TimedGameObject theirs = Singleton<ActorController>.Ins.AddTimeGroupToGO(other.gameObject, other, true);
        // The condition holds once battle time passes 1 second, and the delay of 1000 then pauses
        // every other actor.
        actor.actorData.AddAIManager(Object.Instantiate(Asset(
            Group(Make<AI_C_BattleTimeCheck>(c => { c.NowBattleTime = 1f; c.compareFuc = AI_Enum.eCompareFuc.MoreThan; }),
                Make<AI_A_DelayTime>(a => { a.NeedDelayTime = 1000; a.NeedPauseAllActor = true; })))));
        battle.ChangeBattleState(BattleState.Fighting);

        // The first 25 steps stay before the 1-second mark, so the other fighter still runs at
        // full speed.
        Step(actor, 25);
        Assert.Equal(1f, theirs.fCurrentSpeedPercent);
        Step(actor, 15);
        // The pause slows only the other fighter's time group, while the fighter that holds the
        // delay keeps its speed.
        Assert.Equal(0f, theirs.fCurrentSpeedPercent);
        Assert.Equal(1f, mine.fCurrentSpeedPercent);
        // Once the delay has run out, the other fighter's speed returns to 1.
        EngineHost.Run(30);
        Assert.Equal(1f, theirs.fCurrentSpeedPercent);
    }

    // A condition's weighted action groups: one of weight 0 is never drawn, the one with all the weight always is.
    [Fact]
    public void A_weighted_draw_never_picks_a_group_of_weight_0()
    {
        Actor actor = AddFighter();
        AI_GroupCondition group = Group(CounterIs(AI_Enum.eCounterType.Counter_1, AI_Enum.eCompareFuc.LessThan, 1), Count(AI_Enum.eCounterType.Counter_2, 1));
        // The first action group's weight is set to 0, so the draw can only pick the Counter_3
        // group.
        group.ActionGroup[0].Piority = 0;
        AI_GroupAction weighted = new AI_GroupAction { Piority = 1 };
        weighted.AIActions.Add(Count(AI_Enum.eCounterType.Counter_3, 1));
        group.ActionGroup.Add(weighted);
        actor.actorData.AddAIManager(Object.Instantiate(Asset(group)));
        Step(actor, 20);

        Assert.Equal(0, actor.actorData.AI.AI_Manager.GetCounterCount(AI_Enum.eCounterType.Counter_2));
        Assert.True(actor.actorData.AI.AI_Manager.GetCounterCount(AI_Enum.eCounterType.Counter_3) > 0);
    }

    // The first stage's boss carries the AI that its EnemyTypeData names: the shipped asset loads as an AI_StateManager
    // and, when the boss first acts, it says its AITextData line, casts its active skill and sets its flag.
    [Fact]
    public void The_first_stages_boss_runs_the_AI_its_elite_type_names_it_taunts_casts_its_skill_and_sets_its_flag()
    {
        ShopHome.Home();
        StageFight.Request(102000001);
        Actor boss = null;
        // The boss is looked up on each frame until it exists, its AI has set Flag_1 and its last
        // skill was the active one.
        EngineHost.Run(StageFight.FrameLimit, () => (boss = Singleton<ActorController>.Ins.GetAllActor().FirstOrDefault(a => a != null && a.Name == "Warden")) != null
            && boss.actorData.AI != null && boss.actorData.AI.AI_Manager.GetFlagStatus(AI_Enum.eStateFlagType.Flag_1)
            && boss.m_LastUseSkill == SkillEnum.eSkillType.active);

        Assert.Equal("ai_boss01", boss.actorData.AI.AI_Manager.AI_Name);
        Assert.True(boss.actorData.AI.AI_Manager.GetFlagStatus(AI_Enum.eStateFlagType.Flag_1));
        Assert.Equal(SkillEnum.eSkillType.active, boss.m_LastUseSkill);
        // The taunt line is read from the PVE battle view's boss talk bar.
        Transform talk = Object.FindObjectOfType<Battle_PVEUIView>().transform.Find("Boss_Root/TalkBar/TalkText");
        Assert.Equal("You shall not pass!", talk.GetComponent<UnityEngine.UI.Text>().text);
    }
}
