/*
 * Wraps one server training puppet as a room record for the training screen, taking level-based
 * settings from TrainingModule and remaining time from TimeModule's server clock. SetPuppet must
 * be called before any other member, since every query reads the stored puppet or the set data it
 * selects. Rooms sort with training rooms first by earliest finish, then unsealed rooms by puppet
 * level, then by training ID.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingMain_UIView : MainUIBase
{
    private class TrainingRoom : IComparable<TrainingRoom>
    {
        TimeModule m_timeModule;
        TrainingModule m_trainingModule;


        #region Execute change by Manual setting
        TrainingSetData m_trainingSetData;
        TrainingModule.TrainingPuppet m_trainingPuppet;
        RoleMain m_standbyTrainingRole;
        #endregion
        public TrainingRoom()
        {
            m_trainingModule = Singleton<TrainingModule>.Ins;
            m_timeModule = Singleton<TimeModule>.Ins;
        }

        /// <summary>
        /// Training rooms come first, earliest NextTime first; otherwise unsealed rooms precede
        /// sealed ones. Two unsealed idle rooms order by puppet level, highest first: this at level
        /// 3 against level 5 gives -1 times -1 = 1, so the level-5 room sorts ahead. Equal levels
        /// and two sealed rooms fall through to trainingID.
        /// </summary>
        int IComparable<TrainingRoom>.CompareTo(TrainingRoom other)
        {
            if (this.IsRoleTraining())
            {
                if (other.IsRoleTraining())
                {
                    return m_trainingPuppet.NextTime.Ticks.CompareTo(other.m_trainingPuppet.NextTime.Ticks);
                }
                return -1;
            }
            else if (other.IsRoleTraining())
            {
                return 1;
            }

            if (this.IsUnsealRoom())
            {
                if (other.IsUnsealRoom())
                {
                    if (0 != this.PuppetLv.CompareTo(other.PuppetLv))
                        return -1 * (this.PuppetLv.CompareTo(other.PuppetLv));
                }
                else
                {
                    return -1;
                }
            }
            else if (other.IsUnsealRoom())
            {
                return 1;
            }
            return m_trainingSetData.trainingID.CompareTo(other.m_trainingSetData.trainingID);
        }

        /// <summary>
        /// Looked up on every access, so after a level change it reflects the new PuppetLv at once.
        /// </summary>
        private TrainingBaseData CurrentPuppetSetting
        {
            get { return m_trainingModule.GetTrainingBaseSetting(this.PuppetLv); }
        }

        public void SetPuppet(TrainingModule.TrainingPuppet iTrainingPuppet)
        {
            m_trainingPuppet = iTrainingPuppet;
            // IsUnsealRoom reads m_trainingPuppet, so the puppet must be stored first; unsealed
            // rooms get their own set data by RoomID, sealed rooms the module's queued sealed-room
            // data.
            if (this.IsUnsealRoom())
            {
                m_trainingSetData = m_trainingModule.GetTrainingSetData(iTrainingPuppet.RoomID);
            }
            else
            {
                m_trainingSetData = m_trainingModule.GetQueue_SealTrainingRoom();
            }
        }

        public bool IsUnsealRoom()
        {
            return m_trainingPuppet.IsUnsealRoom();
        }

        public bool IsRoleTraining()
        {
            return m_trainingPuppet.RegisterRole != null;
        }

        /// <summary>
        /// False once TimeCountdownOverSetting has reset NextTime to the default DateTime, whose
        /// Ticks are zero.
        /// </summary>
        public bool IsExistTrainingTime()
        {
            return m_trainingPuppet.NextTime.Ticks > 0;
        }

        public bool IsTraining()
        {
            // Positive only while the server clock is still before NextTime.
            return GetTimeSpan_RemainTime().Ticks > 0;
        }

        public bool IsTrainOver()
        {
            // True when a role is still registered but its remaining time has reached zero or
            // below.
            return IsRoleTraining() && !IsTraining();
        }

        public RoleMain TrainingRole
        {
            get { return m_trainingPuppet.RegisterRole; }
        }

        public RoleMain TrainRole_Standy
        {
            get { return m_standbyTrainingRole; }
        }

        public TimeSpan GetTimeSpan_RemainTime()
        {
            return m_trainingPuppet.NextTime - m_timeModule.ServerTime;
        }

        public void TimeCountdownOverSetting()
        {
            // Clearing NextTime makes IsExistTrainingTime false, so the screen's countdown stops
            // counting this room.
            m_trainingPuppet.NextTime = default(DateTime);
        }

        public int PuppetLv
        {
            get { return m_trainingPuppet.PuppetLv; }
        }

        public string PuppetName
        {
            get
            {
                return CurrentPuppetSetting.trainingName;
            }
        }

        public int UnsealVIP
        {
            get { return m_trainingSetData.vipLv; }
        }

        public int UnsealPlayerLv
        {
            get { return m_trainingSetData.unlockPlayerLv; }
        }

        public string TrainingRole3DModelID
        {
            // Valid only while a role is registered; RegisterRole is dereferenced directly.
            get { return m_trainingPuppet.RegisterRole.RoleModelID; }
        }

        public string Puppet3DModelID
        {
            get { return CurrentPuppetSetting.woodenDummy; }
        }

        public int UpgradePuppetLvCost
        {
            get { return CurrentPuppetSetting.amount; }
        }

        public int RoomID
        {
            get { return m_trainingPuppet.RoomID; }
        }

        public TrainingData GetTrainingTypeSetting()
        {
            return m_trainingPuppet.TrainingType;
        }

        public void SetRoleStandbyTraining(RoleMain iStandbyTrainingRole)
        {
            m_standbyTrainingRole = iStandbyTrainingRole;
        }

        public void CancelStandyTraining()
        {
            m_standbyTrainingRole = null;
        }
        #region GainExp_PerMinute
        private string GetTrainingExpBy(int iPuppetLv)
        {
            return m_trainingModule.GetTrainingBaseSetting(iPuppetLv).trainingExp.ToString();
        }

        public string GetPuppetGainExp_perMinute()
        {
            return GetTrainingExpBy(this.PuppetLv);
        }

        public bool CanLevelUp()
        {
            return m_trainingModule.CanLevelUpBy(this.PuppetLv);
        }

        public string GetPuppetGainExp_perMinute_NextLv()
        {
            // Reads the setting of the next puppet level to preview the gain after an upgrade.
            return GetTrainingExpBy(this.PuppetLv + 1);
        }
        #endregion GainExp_PerMinute
    }
}
