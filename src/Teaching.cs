/*
 * Data record for one teaching or tutorial entry, holding its trigger and action ids, the dialogue
 * fields, the input to enable, whether it can repeat, a list of rewards and a range;
 * teachingAction_ID starts at -1 unless it is assigned.
 */
using System.Collections.Generic;

public class Teaching
{
    public bool isMainTeaching;
    public int teachingTriggerCheck_ID;
    public int teachingAction_ID = -1;
    public string takeName;
    public string talkStr;
    public string talkVoice;
    public string touchSmallTalkStr;
    public string enableInputID;
    public bool repeatable;
    public List<OtherRewardData> reward;
    public int range;
}
