/*
 * Builds and animates a battle-result statistics panel that shows each role's damage, damage taken
 * or healing. InitBattleResultInfo stores both teams' data, looks up the panel objects, wires the
 * close buttons and the three tab toggles, and then opens the DPS tab through OnPowerBtnLogic.
 * Each tab switch stops running coroutines, clears BattleResultPowerNumber and calls setRoleInfo,
 * which picks the PVE or PVP layout and starts setRoleActorDatas for each team. That coroutine
 * collects every role's value into the shared list, waits a frame, and then creates or reuses one
 * row per role. setWaitIconChangeTime writes each row's per-second text and starts
 * ShowBattlePowerBar, which scales every bar against getMAXBattlePower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BattleResultCountInfo_UIView : MainUIBase
{
    enum eBattleResultBtnType
    {
        None = -1,

        Btn_01,

        Btn_02,

        Btn_03,


        MAX,
    }

    /// <summary>
    /// Indexes the array that GetGOs returns for BarGoText, so the order here must match that
    /// array.
    /// </summary>
    enum eBarGoType
    {
        None = -1,
        Bar_2,
        Bar_Particles,
        MAX,
    }

    /// <summary>
    /// Indexes the array returned for BattleResultRolePowerInfoString inside one role row; the enum
    /// order and the string order must stay the same.
    /// </summary>
    enum eBattleResultRolePowerInfo
    {
        None = -1,
        ScoreBar_Red,
        ScoreBar_blue,
        ScoreBar_green,
        List_Text_Title,
        List_Text,


        MAX,
    }

    /// <summary>
    /// The first four values index the array returned for BattleResultPowerstring, so their order
    /// must match that array.
    /// </summary>
    enum eBattleResultPower
    {
        None = -1,

        AllCountValue_Text,

        Mian_Text,

        AllPerValue_title,

        AllPerValue_Text,

        ServerRank_Text,

        RankValue_Text,

        MAX,
    }


    /// <summary>
    /// Indexes BattleTeam, which is looked up from BattleResultTeamString in the same order: index
    /// 0 is the PVE layout, 1 the PVP layout and 2 the total block.
    /// </summary>
    enum eBattleResultTeamType
    {
        None = -1,

        HeroTeamA_Root,

        HeroTeamB_Root,

        AllCount_Text,


        MAX,
    }

    /// <summary>
    /// Selects which statistic every row and total shows. The integer value is also the index into
    /// BattlePowerTypeBtn, and ToString of the value becomes the per-second title text.
    /// </summary>
    enum eBattleResultPowerBtnType
    {
        None = -1,

        DPS,

        TPS,

        HPS,

        MAX,
    }

    /// <summary>
    /// Tab button names, ordered DPS, TPS, HPS. InitBattleResultInfo casts each index straight to
    /// eBattleResultPowerBtnType, so reordering these swaps the tabs.
    /// </summary>
    string[] BattleResultBtnString = new string[]
    {
        "Btn_Atk",
        "Btn_Injury",
        "Btn_cure",
    };

    /// <summary>
    /// Tab toggles, filled in InitBattleResultInfo before the first OnPowerBtnLogic call, which
    /// reads them.
    /// </summary>
    GameObject[] BattlePowerTypeBtn;

    /// <summary>
    /// Root names ordered as in eBattleResultTeamType.
    /// </summary>
    string[] BattleResultTeamString = new string[]
    {
        "HeroTeamA_Root",
        "HeroTeamB_Root",
        "AllCount_Text",
    };

    GameObject[] BattleTeam;

    GameObject CloseBtn;
    GameObject PVPCloseBtn;

    string[] BattleResultRolePowerInfoString = new string[]
    {
        "ScoreBar_Red",
        "ScoreBar_blue",
        "ScoreBar_green",
        "List_Text_Title",
        "List_Text",
    };

    string[] BattleResultPowerstring = new string[]
    {
        "AllCountValue_Text",
        "Mian_Text",
        "AllPerValue_title",
        "AllPerValue_Text",
    };

    enum ePowerNumberType
    {
        None = -1,
        AllValue_Text,

        AllValue_Text_0,

        MAX,
    }

    /// <summary>
    /// Ordered as in ePowerNumberType; both texts always receive the same string, and
    /// ShowBattlePowerBar only switches which one is active.
    /// </summary>
    string[] PowerNumberText = new string[]
    {
        "AllValue_Text",

        "AllValue_Text_0",
    };

    string[] BarGoText = new string[]
    {
        "Bar_2",
        "Bar_Particles",
    };

    /// <summary>
    /// Title written next to each per-second value and the PVE total. OnPowerBtnLogic sets it
    /// before any row is filled.
    /// </summary>
    string BattlePowerTypeName = "";

    /// <summary>
    /// Own team's data (used by both layouts) and enemy team's data (used only by PVP), supplied by
    /// InitBattleResultInfo and read again on every tab switch.
    /// </summary>
    Dictionary<RoleMain, BattleCountData> mRoleBattleDatas;
    Dictionary<RoleMain, BattleCountData> mEnemyBattleDatas;
    /// <summary>
    /// Row cache keyed by role, so switching tabs updates existing rows instead of instantiating
    /// duplicates. It is never cleared, so rows live as long as the panel.
    /// </summary>
    Dictionary<RoleMain, GameObject> BattleResultTeamList = new Dictionary<RoleMain, GameObject>();

    /// <summary>
    /// Values of the current statistic for every role of every team started by setRoleInfo. It
    /// feeds both the bar scale in getMAXBattlePower and the PVE total, and it is cleared on each
    /// tab switch.
    /// </summary>
    List<int> BattleResultPowerNumber = new List<int>();

    eBattleType mBattleType;

    void setBattleTotalPowerTextColor(GameObject[] _iGobj, eBattleResultPowerBtnType _iBtnType)
    {
        switch (_iBtnType)
        {
            case eBattleResultPowerBtnType.DPS:
                _iGobj[0].GetComponent<Text>().color = new Color(1, 1, 1);
                _iGobj[1].GetComponent<Text>().color = new Color(1, 0.30980392156862745f, 0.30980392156862745f);
                _iGobj[3].GetComponent<Text>().color = new Color(1, 0.30980392156862745f, 0.30980392156862745f);
                break;
            case eBattleResultPowerBtnType.TPS:
                _iGobj[0].GetComponent<Text>().color = new Color(1, 1, 1);
                _iGobj[1].GetComponent<Text>().color = new Color(1, 0.7058823529411765f, 0.3137254901960784f);
                _iGobj[3].GetComponent<Text>().color = new Color(1, 0.7058823529411765f, 0.3137254901960784f);
                break;
            case eBattleResultPowerBtnType.HPS:
                _iGobj[0].GetComponent<Text>().color = new Color(1, 1, 1);
                _iGobj[1].GetComponent<Text>().color = new Color(0.5647058823529412f, 1, 0.3137254901960784f);
                _iGobj[3].GetComponent<Text>().color = new Color(0.5647058823529412f, 1, 0.3137254901960784f);
                break;
        }
    }

    void setBattleRolePowerTextColor(GameObject[] _iGobj, eBattleResultPowerBtnType _iBtnType)
    {
        Color ListTextColor = Color.white;
        Color ListTextTitleColor = Color.white;
        switch (_iBtnType)
        {
            case eBattleResultPowerBtnType.DPS:
                ListTextColor = new Color(1, 0.30980392156862745f, 0.30980392156862745f);
                ListTextTitleColor = new Color(1, 1, 1);
                break;
            case eBattleResultPowerBtnType.TPS:
                ListTextColor = new Color(1, 0.7058823529411765f, 0.3137254901960784f);
                ListTextTitleColor = new Color(1, 1, 1);
                break;
            case eBattleResultPowerBtnType.HPS:
                ListTextColor = new Color(0.5647058823529412f, 1, 0.3137254901960784f);
                ListTextTitleColor = new Color(1, 1, 1);
                break;
        }

        if (_iGobj[(int)eBattleResultRolePowerInfo.List_Text] != null)
        {
            if (_iGobj[(int)eBattleResultRolePowerInfo.List_Text].GetComponent<Text>() != null)
            {
                _iGobj[(int)eBattleResultRolePowerInfo.List_Text].GetComponent<Text>().color = ListTextColor;
            }
        }

        if (_iGobj[(int)eBattleResultRolePowerInfo.List_Text_Title] != null)
        {
            if (_iGobj[(int)eBattleResultRolePowerInfo.List_Text_Title].GetComponent<Text>() != null)
            {
                _iGobj[(int)eBattleResultRolePowerInfo.List_Text_Title].GetComponent<Text>().color = ListTextTitleColor;
            }
        }
    }

    /// <summary>
    /// Returns the largest collected value, starting from 0, so an empty list or a list with only
    /// negative values gives 0. Example: [120, 300, 45] returns 300.
    /// </summary>
    public int getMAXBattlePower()
    {
        int _getMax = 0;
        if (BattleResultPowerNumber.Count != 0)
        {
            foreach (int iValue in BattleResultPowerNumber)
            {
                if (_getMax < iValue)
                {
                    _getMax = iValue;
                }
            }
        }
        return _getMax;
    }

    /// <summary>
    /// Tab handler and initial setup. _ibool is not read. StopAllCoroutines halts bar animations
    /// and pending setRoleActorDatas from the previous tab before the shared list is cleared, so
    /// old values cannot leak into the new scale.
    /// </summary>
    void OnPowerBtnLogic(bool _ibool, eBattleResultPowerBtnType _iBtnType)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        StopAllCoroutines();
        if (BattleResultPowerNumber.Count != 0)
        {
            BattleResultPowerNumber.Clear();
        }

        switch (_iBtnType)
        {
            case eBattleResultPowerBtnType.DPS:
                BattlePowerTypeBtn[0].GetComponent<Toggle>().isOn = true;
                BattlePowerTypeBtn[1].GetComponent<Toggle>().isOn = false;
                BattlePowerTypeBtn[2].GetComponent<Toggle>().isOn = false;
                BattlePowerTypeName = eBattleResultPowerBtnType.DPS.ToString();
                break;

            case eBattleResultPowerBtnType.TPS:
                BattlePowerTypeBtn[0].GetComponent<Toggle>().isOn = false;
                BattlePowerTypeBtn[1].GetComponent<Toggle>().isOn = true;
                BattlePowerTypeBtn[2].GetComponent<Toggle>().isOn = false;
                BattlePowerTypeName = eBattleResultPowerBtnType.TPS.ToString();
                break;

            case eBattleResultPowerBtnType.HPS:
                BattlePowerTypeBtn[0].GetComponent<Toggle>().isOn = false;
                BattlePowerTypeBtn[1].GetComponent<Toggle>().isOn = false;
                BattlePowerTypeBtn[2].GetComponent<Toggle>().isOn = true;
                BattlePowerTypeName = eBattleResultPowerBtnType.HPS.ToString();
                break;
        }

        // Only the checkmark whose index equals the chosen enum value stays visible; this relies
        // on BattlePowerTypeBtn being ordered like the enum.
        for (int i = 0; i < (int)eBattleResultPowerBtnType.MAX; i++)
        {
            if (BattlePowerTypeBtn[i] != null)
            {
                GameObject CheckMark = GetGO(BattlePowerTypeBtn[i].transform, "Checkmark");
                if (CheckMark != null)
                {
                    CheckMark.gameObject.SetActive(_iBtnType == (eBattleResultPowerBtnType)i);
                }
            }
        }

        setRoleInfo(_iBtnType);
    }
    /// <summary>
    /// Animates one role's bar: the fill climbs toward the value over about 0.4 seconds while the
    /// text flickers through random numbers, then the exact value is shown.
    /// </summary>
    IEnumerator ShowBattlePowerBar(GameObject _iGobj, int _iRoleBattlePower)
    {
        GameObject[] m_BarNumberText = GetGOs(_iGobj.transform, PowerNumberText);
        GameObject[] m_BarGo = GetGOs(_iGobj.transform, BarGoText);
        Image _tempImage = m_BarGo[(int)eBarGoType.Bar_2].GetComponent<Image>();

        m_BarNumberText[(int)ePowerNumberType.AllValue_Text_0].SetActive(false);
        m_BarNumberText[(int)ePowerNumberType.AllValue_Text].SetActive(false);

        // A zero value skips the animation; it shows the secondary text with "0" and an empty bar.
        // This also avoids taking Log10 of zero further down.
        if (_iRoleBattlePower == 0)
        {
            m_BarNumberText[(int)ePowerNumberType.AllValue_Text_0].SetActive(true);
            m_BarNumberText[(int)ePowerNumberType.AllValue_Text].SetActive(false);
            SetImageFillment(_tempImage, 0);

            for (int j = 0; j < m_BarNumberText.Length; j++)
            {
                if (m_BarNumberText[j] != null)
                {
                    m_BarNumberText[j].GetComponent<Text>().text = _iRoleBattlePower.ToString();
                }
            }

            yield return null;
        }
        else
        {

            float m_ShowBattlePowerNumber = 0;


            // Step size chosen so the climb takes roughly 0.4 / frame time steps. Example: a 0.02
            // s frame gives 20 steps, so a value of 1000 rises by 50 per step. When the frame time
            // is not positive, 0.033 s is used instead.
            float _ShowTimeRate = Time.deltaTime;
            float _maxValue = getMAXBattlePower();

            if (_ShowTimeRate <= 0) _ShowTimeRate = 0.033f;
            float _Space = _iRoleBattlePower / (0.4f / _ShowTimeRate);

            m_BarGo[(int)eBarGoType.Bar_Particles].SetActive(true);

            // Bars above 20% of the largest value show AllValue_Text; smaller bars show
            // AllValue_Text_0.
            if (_iRoleBattlePower / _maxValue > 0.2f)
            {
                m_BarNumberText[(int)ePowerNumberType.AllValue_Text_0].SetActive(false);
                m_BarNumberText[(int)ePowerNumberType.AllValue_Text].SetActive(true);
            }
            else
            {
                m_BarNumberText[(int)ePowerNumberType.AllValue_Text_0].SetActive(true);
                m_BarNumberText[(int)ePowerNumberType.AllValue_Text].SetActive(false);
            }
            int _maxBattleValue = 0;

            // Digit count of the value, used as the upper bound for the flicker numbers. Example:
            // 345 gives floor(2.54) + 1 = 3, so the bound is 1000, and Random.Range with an int
            // bound excludes it, giving 0 to 999.
            int _num = (Mathf.FloorToInt(Mathf.Log10(_iRoleBattlePower)) + 1);

            _maxBattleValue = Mathf.FloorToInt(Mathf.Pow(10, _num));

            // Fill is the shown amount divided by the largest value across all collected roles, so
            // bars from both PVP teams share one scale.
            while (m_ShowBattlePowerNumber <= _iRoleBattlePower)
            {
                SetImageFillment(_tempImage, m_ShowBattlePowerNumber / _maxValue);

                yield return new WaitForSeconds(Time.deltaTime);
                m_ShowBattlePowerNumber += _Space;

                int _tempBattleValue = Random.Range(0, _maxBattleValue);
                for (int j = 0; j < m_BarNumberText.Length; j++)
                {
                    if (m_BarNumberText[j] != null)
                    {
                        m_BarNumberText[j].GetComponent<Text>().text = _tempBattleValue.ToString();
                    }
                }
            }
            m_BarGo[(int)eBarGoType.Bar_Particles].SetActive(false);
            // After the loop the shown amount has passed the target, so it is reset to the exact
            // value for the final fill and text.
            m_ShowBattlePowerNumber = _iRoleBattlePower;
            SetImageFillment(_tempImage, m_ShowBattlePowerNumber / _maxValue);
            for (int j = 0; j < m_BarNumberText.Length; j++)
            {
                if (m_BarNumberText[j] != null)
                {
                    m_BarNumberText[j].GetComponent<Text>().text = _iRoleBattlePower.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Fills one role row: writes the title and the per-second value, shows only the bar that
    /// matches the tab, and starts that bar's animation.
    /// </summary>
    void setWaitIconChangeTime(GameObject _iGobj, eBattleResultPowerBtnType _iBtnType, int _iBattlePowerList)
    {
        if (_iGobj != null)
        {
            GameObject[] _tempGobjs = GetGOs(_iGobj.transform, BattleResultRolePowerInfoString);
            // The divisor is at least 1 so short or zero battle times never divide by less than
            // one. Example: 1500 over 60 seconds gives "25.00".
            float _BattleTime = Mathf.Max(1, Singleton<BattleResultModule>.Ins.BattleTime);
            string sBattlePower = "";

            if (_iBattlePowerList == 0)
            {
                sBattlePower = "0";
            }
            else
            {
                sBattlePower = (_iBattlePowerList / _BattleTime).ToString("0.00");
            }

            _tempGobjs[(int)eBattleResultRolePowerInfo.List_Text_Title].GetComponent<Text>().text = BattlePowerTypeName;
            _tempGobjs[(int)eBattleResultRolePowerInfo.List_Text].GetComponent<Text>().text = sBattlePower;

            _iGobj.SetActive(true);

            GameObject _tempBarGobj = null;

            switch (_iBtnType)
            {
                case eBattleResultPowerBtnType.DPS:
                    _tempBarGobj = _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_Red];
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_Red].SetActive(true);
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_blue].SetActive(false);
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_green].SetActive(false);
                    break;

                case eBattleResultPowerBtnType.TPS:
                    _tempBarGobj = _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_blue];
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_Red].SetActive(false);
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_blue].SetActive(true);
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_green].SetActive(false);
                    break;

                case eBattleResultPowerBtnType.HPS:
                    _tempBarGobj = _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_green];
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_Red].SetActive(false);
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_blue].SetActive(false);
                    _tempGobjs[(int)eBattleResultRolePowerInfo.ScoreBar_green].SetActive(true);
                    break;
            }

            if (_tempBarGobj != null)
            {
                StartCoroutine(ShowBattlePowerBar(_tempBarGobj, _iBattlePowerList));
            }
        }
    }
    /// <summary>
    /// Used for new rows only. It asks the icon module for the role's icon and fills the row's
    /// stats inside the callback, so a new row's numbers appear only after its icon arrives. If the
    /// icon is null the stats are not filled.
    /// </summary>
    void setBattleTeamRoleInfo(GameObject _iGobj, RoleMain _iRoleMain, int _iBattlePowerList, eBattleResultPowerBtnType _iBtnType)
    {
        var m_hero_Icon = GetGO(_iGobj.transform, "HeroRoot");

        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_iRoleMain, (iRoleMain, iRoleMainIcon) =>
        {
            if (iRoleMainIcon == null)
                return;

            iRoleMainIcon.SetIconType_Role();

            // Parents the icon under HeroRoot.
            Utility.AddChild(iRoleMainIcon.gameObject, m_hero_Icon);

            setWaitIconChangeTime(_iGobj, _iBtnType, _iBattlePowerList);
        });
    }

    /// <summary>
    /// Fills the PVE total block: a label for the statistic, the summed value of all collected
    /// roles, and that sum per second. Example: values 200 and 300 with BattleTime 0.5 give total
    /// 500 and per second 500 / max(0.5, 1) = "500.00".
    /// </summary>
    void setBattleResultPowerTotalForPVE(GameObject _iGobj, eBattleResultPowerBtnType _iBtnType)
    {
        string _tempValue = string.Empty;

        if (_iBtnType == eBattleResultPowerBtnType.DPS)
        {
            _tempValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PVE_Result.total_dmg));
        }
        else if (_iBtnType == eBattleResultPowerBtnType.TPS)
        {
            _tempValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PVE_Result.total_recDmg));
        }
        else
        {
            _tempValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PVE_Result.total_heal));
        }


        GameObject[] BattleResultPower = GetGOs(_iGobj.transform, BattleResultPowerstring);

        //========== 文字內容
        BattleResultPower[(int)eBattleResultPower.Mian_Text].GetComponent<Text>().text = _tempValue;

        // setRoleInfo calls this right after StartCoroutine(setRoleActorDatas). StartCoroutine
        // runs the coroutine up to its first yield at once, so the list is already filled when
        // this sum runs.
        int _tempBattlePower = 0;
        foreach (int _value in BattleResultPowerNumber)
        {
            _tempBattlePower += _value;
        }

        float _BattleTime = Mathf.Max(Singleton<BattleResultModule>.Ins.BattleTime, 1);
        string sBattlePower = "";

        if (_tempBattlePower == 0)
        {
            sBattlePower = "0";
        }
        else
        {
            sBattlePower = (_tempBattlePower / _BattleTime).ToString("0.00");
        }

        BattleResultPower[(int)eBattleResultPower.AllPerValue_title].GetComponent<Text>().text = BattlePowerTypeName;
        BattleResultPower[(int)eBattleResultPower.AllPerValue_Text].GetComponent<Text>().text = sBattlePower;
        BattleResultPower[(int)eBattleResultPower.AllCountValue_Text].GetComponent<Text>().text = _tempBattlePower.ToString();
    }



    IEnumerator changeICON(GameObject iObj, string _IconID, GameObject _iGobj, eBattleResultPowerBtnType _iBtnType, int _iBattlePowerList)
    {
        //========= 丟新的編號下去
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_IconID, (iCreatePrefabGObj) =>
           {
               setWaitIconChangeTime(_iGobj, _iBtnType, _iBattlePowerList);

           }, iObj, iObj.transform.parent.gameObject, false, false);
        yield return null;
    }

    void setBattleResultRoleStar(GameObject _iGobj, int _iStarNumber)
    {
    }

    /// <summary>
    /// Coroutine that turns one team's dictionary into rows. Its first pass only appends values to
    /// the shared list; the second pass, after the frame wait, updates the cached row or
    /// instantiates the template under the given root. An empty dictionary adds nothing and creates
    /// no rows.
    /// </summary>
    IEnumerator setRoleActorDatas(Dictionary<RoleMain, BattleCountData> iRoleBattleDatas, GameObject iLiftBattleTeamInfo, GameObject iLiftBattleTeamRoot, eBattleResultPowerBtnType _iBtnType)
    {
        if (iRoleBattleDatas.Count != 0)
        {
            //========== 先把傷害值塞到排序上計算
            foreach (KeyValuePair<RoleMain, BattleCountData> iValue in iRoleBattleDatas)
            {
                if (_iBtnType == eBattleResultPowerBtnType.DPS)
                {
                    BattleResultPowerNumber.Add(iValue.Value.TotalDmg);
                }
                else if (_iBtnType == eBattleResultPowerBtnType.TPS)
                {
                    //========== 這個是傷害吸收的
                    BattleResultPowerNumber.Add(iValue.Value.TotalTank);
                }
                else
                {
                    BattleResultPowerNumber.Add(iValue.Value.TotalHeal);
                }
            }

            // Waits one frame so every team started in the same call has added its values before
            // any bar reads the maximum.
            yield return null;

            foreach (KeyValuePair<RoleMain, BattleCountData> iValue in iRoleBattleDatas)
            {
                int _BattlePowerList = 0;

                if (_iBtnType == eBattleResultPowerBtnType.DPS)
                {
                    _BattlePowerList = iValue.Value.TotalDmg;
                }
                else if (_iBtnType == eBattleResultPowerBtnType.TPS)
                {
                    //========== 這個是傷害吸收的
                    _BattlePowerList = iValue.Value.TotalTank;
                }
                else
                {
                    _BattlePowerList = iValue.Value.TotalHeal;
                }

                // A cached row already holds its icon, so it goes straight to
                // setWaitIconChangeTime.
                if (BattleResultTeamList.ContainsKey(iValue.Key) == true)
                {
                    var _tempGobj = BattleResultTeamList[iValue.Key];
                    _tempGobj.SetActive(true);
                    setWaitIconChangeTime(_tempGobj, _iBtnType, _BattlePowerList);
                }
                else
                {

                    GameObject _tempBattleTeamObj = GameObject.Instantiate(iLiftBattleTeamInfo);
                    _tempBattleTeamObj.SetActive(true);

                    Utility.AddChild(_tempBattleTeamObj, iLiftBattleTeamRoot);

                    setBattleTeamRoleInfo(_tempBattleTeamObj, iValue.Key, _BattlePowerList, _iBtnType);

                    // The row is cached right away even though its icon is still loading, so a
                    // later tab switch reuses it instead of creating another one.
                    BattleResultTeamList.Add(iValue.Key, _tempBattleTeamObj);
                }
            }

        }

        yield return null;
    }

    /// <summary>
    /// Picks the layout from the battle type. The listed PVE types show layout 0 and the total
    /// block with only the own team. PVP types show layout 1, hide the total block and fill left
    /// and right sides from the two dictionaries. Any other type only logs an error and shows no
    /// rows.
    /// </summary>
    void setRoleInfo(eBattleResultPowerBtnType _iBtnType)
    {
        // PVE  個人狀態
        if (mBattleType == eBattleType.Single || mBattleType == eBattleType.Global_Defense || mBattleType == eBattleType.Global_Attack || mBattleType == eBattleType.Experiment || mBattleType == eBattleType.CoBattle || mBattleType == eBattleType.YiMoBattle)
        {
            if (CloseBtn != null)
            {
                CloseBtn.SetActive(true);
            }
            if (PVPCloseBtn != null)
            {
                PVPCloseBtn.SetActive(false);
            }
            if (BattleTeam[0] != null)
            {
                BattleTeam[0].SetActive(true);
            }
            if (BattleTeam[1] != null)
            {
                BattleTeam[1].SetActive(false);
            }
            GameObject _HeroIcon_Root = GetGO(BattleTeam[0].transform, "HeroIcon_Root");
            GameObject _HeroTeamA_Icon = GetGO(BattleTeam[0].transform, "HeroTeamA_Icon");
            // 隊伍人物們
            StartCoroutine(setRoleActorDatas(this.mRoleBattleDatas, _HeroTeamA_Icon, _HeroIcon_Root, _iBtnType));
            setBattleResultPowerTotalForPVE(BattleTeam[2], _iBtnType);
        }
        //PVP
        else if (mBattleType == eBattleType.PVP || mBattleType == eBattleType.WuDouPVP)
        {
            if (CloseBtn != null)
            {
                CloseBtn.SetActive(false);
            }
            if (PVPCloseBtn != null)
            {
                PVPCloseBtn.SetActive(true);
            }
            if (BattleTeam[0] != null)
            {
                BattleTeam[0].SetActive(false);
            }
            if (BattleTeam[1] != null)
            {
                BattleTeam[1].SetActive(true);
            }

            BattleTeam[2].SetActive(false);

            GameObject _HeroIcon_Root = GetGO(BattleTeam[1].transform, "HeroIcon_Left_Root");
            GameObject _HeroTeamA_Icon = GetGO(BattleTeam[1].transform, "Left");

            GameObject _HeroIcon_RightRoot = GetGO(BattleTeam[1].transform, "HeroIcon_Right_Root");
            GameObject _HeroTeamB_Icon = GetGO(BattleTeam[1].transform, "Right");

            // Both coroutines append to the same list before their first yield, so after the frame
            // wait the maximum covers both sides.
            StartCoroutine(setRoleActorDatas(this.mRoleBattleDatas, _HeroTeamA_Icon, _HeroIcon_Root, _iBtnType));
            StartCoroutine(setRoleActorDatas(this.mEnemyBattleDatas, _HeroTeamB_Icon, _HeroIcon_RightRoot, _iBtnType));
        }
        else
        {
            Debug.LogError("尚未處理到的類型 請找阿Kai~!!");
        }

    }

    /// <summary>
    /// Writes the same localized label into the button's Text and Text_off children, the same label
    /// texts setBattleResultPowerTotalForPVE uses for each type.
    /// </summary>
    void SetBtnText(GameObject iGO, eBattleResultPowerBtnType iType)
    {
        string _tempValue = string.Empty;
        switch (iType)
        {
            case eBattleResultPowerBtnType.DPS:
                _tempValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PVE_Result.total_dmg));
                break;
            case eBattleResultPowerBtnType.TPS:
                _tempValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PVE_Result.total_recDmg));
                break;
            case eBattleResultPowerBtnType.HPS:
                _tempValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PVE_Result.total_heal));
                break;
        }


        GameObject _Text = GetGO(iGO.transform, "Text");
        GameObject _Text_off = GetGO(iGO.transform, "Text_off");

        if (_Text.GetComponent<Text>() != null)
        {
            _Text.GetComponent<Text>().text = _tempValue;
        }

        if (_Text_off.GetComponent<Text>() != null)
        {
            _Text_off.GetComponent<Text>().text = _tempValue;
        }
    }

    /// <summary>
    /// Entry point that the panel needs before it shows anything. BattleTeam, the close buttons and
    /// BattlePowerTypeBtn must be looked up before OnPowerBtnLogic, because setRoleInfo reads them.
    /// </summary>
    public void InitBattleResultInfo(Dictionary<RoleMain, BattleCountData> iMyTeam, Dictionary<RoleMain, BattleCountData> iEnemyTeam, eBattleType iBattleType)
    {
        mBattleType = iBattleType;
        mRoleBattleDatas = iMyTeam;
        mEnemyBattleDatas = iEnemyTeam;

        //========== 初始化3個Btn
        BattleTeam = GetGOs(BattleResultTeamString);

        CloseBtn = GetGO("Close_Btn");
        PVPCloseBtn = GetGO("Close_Btn_PVP");

        // Both close buttons stop coroutines before dismissing so no bar animation keeps running
        // on the closing panel.
        CloseBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, (_ibool, _iId) =>
        {
            StopAllCoroutines();
            OnEscKeyCalled();
        }, "-1");
        PVPCloseBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, (_ibool, _iId) =>
        {
            StopAllCoroutines();
            OnEscKeyCalled();
        }, "-1");

        BattlePowerTypeBtn = GetGOs(BattleResultBtnString);
        // Opens the DPS tab at once; this also plays the click sound.
        OnPowerBtnLogic(false, eBattleResultPowerBtnType.DPS);

        for (int i = 0; i < BattlePowerTypeBtn.Length; i++)
        {
            // The click handler is added only when the button has none, which keeps a second
            // InitBattleResultInfo call from stacking handlers. Each handler passes its index as
            // the enum value to OnPowerBtnLogic.
            if (BattlePowerTypeBtn[i].GetComponent<BtnClickEvent>() == null)
            {
                BattlePowerTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eBattleResultPowerBtnType>(
                               (eBattleResultPowerBtnType)i, OnPowerBtnLogic, "-1");
            }

            SetBtnText(BattlePowerTypeBtn[i], (eBattleResultPowerBtnType)i);
        }
    }

    // Use this for initialization
    void Start()
    {
        UIInitEnd();
    }

    public override void OnCreateUISend(params object[] iObject)
    {
        // nothing
    }

    /// <summary>
    /// Plays the back sound, then destroys the view only once the dismiss step reports completion.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        this.OnUIDismiss(() =>
            {
                this.DesrtoyUIView_MySelf();
            });
    }

    /// <summary>
    /// Destroys the object at once, with no sound and no dismiss step.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }


    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        // nothing
    }
}
