/*
 * Drives one training-type button: Awake binds its labels to the assigned TrainingData and hooks a
 * click that hands the button itself to the registered callback, and RefreshTrainingCoin later
 * fills in the cost label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingMain_UIView : MainUIBase
{
    private class TrainingTypeBtn : SubUIBase
    {
        /// <summary>
        /// Order must match the names passed to GetGOs in Awake, since Layout indexes the array by
        /// the enum value.
        /// </summary>
        private enum eMain
        {
            Text,
            Text_Time,
            Text_Number,
        }

        //=======================

        private GameObject[] m_ary_rootGameObjs;
        #region Execute change by Manual setting
        TrainingData m_trainingData;
        Action<TrainingTypeBtn> m_clickAction;

        #endregion
        TrainingModule m_trainingModule = Singleton<TrainingModule>.Ins;

        private GameObject Layout(eMain ieMain)
        {
            return m_ary_rootGameObjs[(int)ieMain];
        }

        void Awake()
        {
            m_ary_rootGameObjs = GetGOs(this.transform, "Text", "Text_Time", "Text_Number");

            BtnClickEvent _btnEvent = this.gameObject.AddComponent<BtnClickEvent>();
            // The callback field is read at click time, so RegisterClickEvent may run after Awake.
            _btnEvent.OnBtnClickCall = () => { m_clickAction(this); };
            if (this.name == "Btn_elementary")
            {
                _btnEvent.InputID = "15_12";
            }

            // SetTrainingType has to run first; without data the labels are left unset and an
            // error is logged.
            if (m_trainingData == null)
            {
                Debug.LogError("Plz use SetTrainingType(...) method before Awake");
            }
            else
            {
                ExtendFunction.SetText(Layout(eMain.Text), m_trainingData.trainingName);
                ExtendFunction.SetText(Layout(eMain.Text_Time), m_trainingModule.GetTraingHourBy(m_trainingData) + GetGameText(eGameText.UIPhrase.TrainingUI.hour));
            }

        }

        public void SetTrainingType(TrainingData iTrainingData)
        {
            m_trainingData = iTrainingData;
        }

        public void RegisterClickEvent(Action<TrainingTypeBtn> iClickAction)
        {
            m_clickAction = iClickAction;
        }

        public void RefreshTrainingCoin()
        {
            // A cost of zero or less shows the localized free text instead of a number.
            string _costCoin = GetCost_GeneralTraining() > 0 ? GetCost_GeneralTraining().ToString() : GetGameText(eGameText.UIPhrase.Global.free);
            ExtendFunction.SetText(Layout(eMain.Text_Number), _costCoin);
        }

        public int GetCost_GeneralTraining()
        {
            return m_trainingData.itemAmount;
        }

        public int GetTrainingID()
        {
            return GetTrainingData().trainingID;
        }

        public string GetStr_TrainCost()
        {
            // Returns the label text, so it matches the last RefreshTrainingCoin call rather than
            // the current data.
            return Layout(eMain.Text_Number).GetComponent<Text>().text;
        }

        public TrainingData GetTrainingData()
        {
            return m_trainingData;
        }

        public string Name
        {
            get { return GetTrainingData().trainingName; }
        }
    }
}
