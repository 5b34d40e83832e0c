/*
 * Holds plain data records for an experiment mode: a team's energy together with a per-key blood
 * dictionary, and a section ID paired with a lineup ID and a buff ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExperimentTeamData
{
        public int TeamEnergy;
        public Dictionary<int, float> TeamBloodList = new Dictionary<int, float>();//队伍信息
        public ExperimentTeamData()
        {

        }
        /// <summary>
        /// Stores the caller's dictionary itself, not a copy, so later changes through either
        /// reference are shared.
        /// </summary>
        public ExperimentTeamData(Dictionary<int, float> TeamInfo,int iTeamEnergy)
        {
                TeamBloodList = TeamInfo;
                TeamEnergy = iTeamEnergy;
        }
}
public class ExperimentAllSectionData
{
        public int ExPerimentSectionID;
        public int ExPerimentLineUpID;
        public int ExPerimentBuffID;
        public ExperimentAllSectionData(int iSectionID, int iLineUpID, int BuffID)
        {
                ExPerimentSectionID = iSectionID;
                ExPerimentLineUpID = iLineUpID;
                ExPerimentBuffID = BuffID;
        }
}
