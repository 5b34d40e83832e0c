/*
 * Keeps the client's red-dot badge state as three lists of entries: home page badges, coliseum
 * page badges and home page refresh tips. It also holds a per-system "new" button state list.
 * GetHomePageRedDotPacket fetches badges from the server and sorts each entry into the coliseum or
 * home list. It then prunes expired home entries before calling back. Any coliseum entry also
 * forces a never-expiring Coliseum badge onto the home list, and removing the last coliseum entry
 * removes it. SetHomePageRedDot recomputes several home badges by querying other modules.
 */
using System; 
using System.Collections.Generic; 

using com.teldatia.game.protobuf;

using System.Linq;

public class RedDotModule : DataModuleBase
{
	/// <summary>
	/// Home page badges, looked up by systemId. Every add path checks for an existing entry first,
	/// so each id appears at most once.
	/// </summary>
	private List< RedDotHomePageClass > m_homePageRedDotList = new List< RedDotHomePageClass >(); 
    /// <summary>
    /// Coliseum page badges. While this list is non-empty, the home list holds a Coliseum entry.
    /// </summary>
    private List< RedDotHomePageClass > m_ColiseumPageRedDotList = new List< RedDotHomePageClass >(); 
	/// <summary>
	/// System ids that need a refresh tip. AddHomePageShowRefreshTip keeps the ids distinct.
	/// </summary>
	private List<eSystemIDData> m_homePageShowRefreshTipList = new List<eSystemIDData>(); 

    /// <summary>
    /// Button "new" states indexed by system id minus one, so a system id of 1 maps to index 0.
    /// Nothing here adds elements, so the list must already be long enough before it is indexed.
    /// </summary>
    private List< int > m_systemBtnNewStateList = new List< int >(); 

	public List< RedDotHomePageClass > homePageRedDotList { get { return m_homePageRedDotList; } }
	public List< RedDotHomePageClass > coliseumPageRedDotList { get { return m_ColiseumPageRedDotList; } }
	public List<eSystemIDData> homePageShowRefreshTipList { get { return m_homePageShowRefreshTipList; } }

	public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        
    }

	/// <summary>
	/// The response is merged into the existing lists and nothing is cleared first, so entries
	/// already held and not sent again remain. iCallBack runs only from the response handler.
	/// </summary>
	public void GetHomePageRedDotPacket(Action iCallBack)
    {
        GetHomePageRedDotPacket GetHomePageRedDotPacket = new GetHomePageRedDotPacket();
        Singleton<NetWorkModule>.Ins.SendPacket(GetHomePageRedDotPacket,
            res =>
            {
                List<RedDotHomePageClass> aArr = res.GetHomePageRedDotRes.homePageRedDotList;

                foreach (RedDotHomePageClass r in aArr)
                {
                    // Ids 21, 48 and 51 go to the coliseum list as never-expiring entries, and id
                    // 22 keeps its server trigger and expire times. All other ids are merged into
                    // the home list.
                    if (r.systemId == 21 || r.systemId == 48 || r.systemId == 51 || r.systemId == 22)
                    {
                        if (r.systemId == 21 || r.systemId == 48 || r.systemId == 51)
                        {
                            AddColiseumPageRedDot((eSystemIDData)r.systemId);
                        }
                        else
                        {
                            AddColiseumPageRedDot((eSystemIDData)r.systemId,r.triggerTimes,r.expireTimes);
                        }

                    }
                    else
                    {
                        // Goes through the private merge overload, not the overwriting one, so an
                        // existing entry keeps the smaller trigger time and the longer expiry.
                        AddHomePageRedDot(r);
                    }
                }
                // Drops already-expired home entries before the caller is notified. The coliseum
                // list is not pruned here.
                CheckHomePageRedDot();
                iCallBack();
            }, false);
    }

    /// <summary>
    /// An entry is kept if expireTimes is -1, or is greater than the current server time as
    /// converted by Utility.DateTimeToServerLong, or if its systemId is 7, 18 or 8. Every other
    /// entry is removed. Example: expireTimes 1000 with a server value of 1500 is removed;
    /// expireTimes 2000 is kept. The method returns the live list, not a copy.
    /// </summary>
    public List<RedDotHomePageClass> CheckHomePageRedDot()
    { 
        List<RedDotHomePageClass> _DelRedDotHomePagelist = new List<RedDotHomePageClass>(); 

        for (int intex = 0; intex < m_homePageRedDotList.Count; intex++)
        {

            if (m_homePageRedDotList[intex].expireTimes == -1 || m_homePageRedDotList[intex].expireTimes > Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime) || m_homePageRedDotList[intex].systemId == 7 || m_homePageRedDotList[intex].systemId == 18 || m_homePageRedDotList[intex].systemId == 8)
            {
                continue;
            }
            else
            {
                _DelRedDotHomePagelist.Add(m_homePageRedDotList[intex]);  
            } 
        }

        // Removal happens after the scan so the list is not modified while it is being indexed.
        if (_DelRedDotHomePagelist.Count > 0)
        {
            foreach (RedDotHomePageClass _RedDotData in _DelRedDotHomePagelist)
            {
                RemoveHomePageRedDot((eSystemIDData)_RedDotData.systemId);
            }
        } 

        return m_homePageRedDotList;
    }

    /// <summary>
    /// Merges a server entry into the home list. A new id is added as the given object itself; an
    /// existing id is updated in place.
    /// </summary>
    private void AddHomePageRedDot(RedDotHomePageClass iRedDotHomePageClass)
    {
        RedDotHomePageClass redDotClass = m_homePageRedDotList.FirstOrDefault(x => x.systemId == iRedDotHomePageClass.systemId);
        if (redDotClass == null)
        {
            m_homePageRedDotList.Add(iRedDotHomePageClass);   
        }
        else
        {
			// Takes the smaller trigger time. Example: an existing value of 500 and an incoming
			// value of 300 give 300. Because -1 is smaller than any non-negative value, -1 wins
			// whenever either side has it.
			redDotClass.triggerTimes = iRedDotHomePageClass.triggerTimes > redDotClass.triggerTimes ? redDotClass.triggerTimes : iRedDotHomePageClass.triggerTimes;
			// Keeps the larger expire time, with -1 meaning never expires, so a merge only extends a badge's life.
			redDotClass.expireTimes = (redDotClass.expireTimes == -1 || iRedDotHomePageClass.expireTimes == -1) ? -1 : (iRedDotHomePageClass.expireTimes > redDotClass.expireTimes ? iRedDotHomePageClass.expireTimes : redDotClass.expireTimes);
        }
    }

	/// <summary>
	/// Adds or resets an entry to -1/-1. This overwrites any earlier times, so the entry never
	/// expires under CheckHomePageRedDot.
	/// </summary>
	public void AddHomePageRedDot(eSystemIDData iType)
    {

		RedDotHomePageClass redDotClass = m_homePageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (redDotClass == null)
        {
            RedDotHomePageClass _RedDotHomePageClass = new RedDotHomePageClass()
            {
				systemId = (int)iType, 
                triggerTimes = -1, 
                expireTimes = -1,   
            }; 
            
            m_homePageRedDotList.Add(_RedDotHomePageClass);   
        }
        else
        {
            redDotClass.triggerTimes = -1;
            redDotClass.expireTimes = -1;
        }
    }

    /// <summary>
    /// Unlike the private merge, this overwrites both times on an existing entry with the given
    /// values.
    /// </summary>
    public void AddHomePageRedDot(eSystemIDData iType, long iTriggerTimes, long iExpireTimes)
    {

        RedDotHomePageClass redDotClass = m_homePageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (redDotClass == null)
        {
            RedDotHomePageClass _RedDotHomePageClass = new RedDotHomePageClass()
            {
                systemId = (int)iType, 
                triggerTimes = iTriggerTimes, 
                expireTimes = iExpireTimes,   
            }; 
            
            m_homePageRedDotList.Add(_RedDotHomePageClass);   
        }
        else
        {
            redDotClass.triggerTimes = iTriggerTimes;
            redDotClass.expireTimes = iExpireTimes;
        }
    }

    /// <summary>
    /// Does nothing if the id has no entry.
    /// </summary>
    public void RemoveHomePageRedDot(eSystemIDData iType)
    {
        RedDotHomePageClass _DelRedDot = m_homePageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (_DelRedDot != null)
        {
            m_homePageRedDotList.Remove(_DelRedDot);
        }
    }

    /// <summary>
    /// Same add-or-reset-to-never-expire rule as the home overload, applied to the coliseum list.
    /// The Coliseum home badge is then set to -1/-1 as well.
    /// </summary>
    public void AddColiseumPageRedDot(eSystemIDData iType)
    {
        RedDotHomePageClass redDotClass = m_ColiseumPageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (redDotClass == null)
        {
            RedDotHomePageClass _RedDotHomePageClass = new RedDotHomePageClass()
            {
                systemId = (int)iType,
                triggerTimes = -1,
                expireTimes = -1,
            };

            m_ColiseumPageRedDotList.Add(_RedDotHomePageClass);
        }
        else
        {
            redDotClass.triggerTimes = -1;
            redDotClass.expireTimes = -1;
        }

        AddHomePageRedDot(eSystemIDData.Coliseum);
    }

    /// <summary>
    /// Overwrites the coliseum entry's times. The home Coliseum badge is still forced to never
    /// expire, whatever the times given here.
    /// </summary>
    public void AddColiseumPageRedDot(eSystemIDData iType,long iTriggerTimes,long iExpireTimes)
    {
        RedDotHomePageClass redDotClass = m_ColiseumPageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (redDotClass == null)
        {
            RedDotHomePageClass _RedDotHomePageClass = new RedDotHomePageClass()
            {
                systemId = (int)iType,
                triggerTimes = iTriggerTimes,
                expireTimes = iExpireTimes,
            };

            m_ColiseumPageRedDotList.Add(_RedDotHomePageClass);
        }
        else
        {
            redDotClass.triggerTimes = iTriggerTimes;
            redDotClass.expireTimes = iExpireTimes;
        }

        AddHomePageRedDot(eSystemIDData.Coliseum);
    }

    /// <summary>
    /// The home Coliseum badge is removed only once the coliseum list is empty, even when iType had
    /// no entry.
    /// </summary>
    public void RemoveColiseumPageRedDot(eSystemIDData iType)
    {
        RedDotHomePageClass _DelRedDot = m_ColiseumPageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (_DelRedDot != null)
        {
            m_ColiseumPageRedDotList.Remove(_DelRedDot);
        }


        if (m_ColiseumPageRedDotList.Count <= 0)
        {
            RemoveHomePageRedDot(eSystemIDData.Coliseum);
        }
    }

	public void AddHomePageShowRefreshTip(eSystemIDData iType)
	{
        // Linear scan for duplicates. An id already present is not added twice.
        if (m_homePageShowRefreshTipList.Where(x => x == iType).Count() <= 0)
		{
			m_homePageShowRefreshTipList.Add (iType);
		}
	}

	public void RemoveHomePageShowRefreshTip(eSystemIDData iType)
	{
        if (m_homePageShowRefreshTipList.Where(x => x == iType).Count() > 0)
        {
            m_homePageShowRefreshTipList.Remove(iType);
        }
	}

    /// <summary>
    /// Checks only the coliseum list. Use IsNeedRedDot_HomePage for home entries.
    /// </summary>
    public bool GetIsNeedRedDot(eSystemIDData iType)
    {
        RedDotHomePageClass _RedDotHomePageClass = m_ColiseumPageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (_RedDotHomePageClass == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool IsNeedRedDot_HomePage(eSystemIDData iType)
    {
        RedDotHomePageClass _RedDotHomePageClass = m_homePageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        if (_RedDotHomePageClass == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns the live entry, so changes to it alter module state. Returns null when the id is
    /// absent.
    /// </summary>
    public RedDotHomePageClass GetHomePageRedDotData(eSystemIDData iType)
    {
        RedDotHomePageClass _RedDotHomePageClass = m_homePageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        return _RedDotHomePageClass;
    }

    public RedDotHomePageClass GetColiseumRedDotData(eSystemIDData iType)
    {
        RedDotHomePageClass _RedDotHomePageClass = m_ColiseumPageRedDotList.FirstOrDefault(x => x.systemId == (int)iType);
        return _RedDotHomePageClass;
    }


    /// <summary>
    /// An entry created here starts at 0/0, so CheckHomePageRedDot keeps it only once its
    /// expireTimes becomes -1 or exceeds the server time value.
    /// </summary>
    private RedDotHomePageClass GetorAddGetHomePageRedDotData(eSystemIDData iType)
    {
        RedDotHomePageClass _RedDot = GetHomePageRedDotData(iType);
        if (_RedDot == null)
        {
            AddHomePageRedDot(iType, 0, 0);
            _RedDot = GetHomePageRedDotData(iType);
        }

        return _RedDot;
    }

    public void SetRedDotDateToTrigger(eSystemIDData iType,eHaveState ieHaveState)
    {
        RedDotHomePageClass _RedDot = GetorAddGetHomePageRedDotData(iType); 
        // Stores the enum's numeric value as the trigger time on an entry that may have just been
        // created.
        _RedDot.triggerTimes = (long)ieHaveState;
    }

    public void SetRedDotDateToExpire(eSystemIDData iType, eHaveState ieHaveState)
    {
        RedDotHomePageClass _RedDot = GetorAddGetHomePageRedDotData(iType); 
        _RedDot.expireTimes =(long) ieHaveState;
    }

    /// <summary>
    /// Sets one system's state, then derives the two aggregate buttons from it.
    /// </summary>
    public void SetSystemBtnNewState(eSystemIDData iType, eHaveState ieHaveState)
    {
        m_systemBtnNewStateList[(int)iType - 1] = (int)ieHaveState;

        // Instance is shown if any of Glory, HolyLand or ExploreNewArea is shown. It is reset only
        // when all three are reset, and any other mix leaves it unchanged. Example: Glory IsShow
        // with the others Reset gives Instance IsShow; setting Glory to Reset afterwards resets
        // Instance.
        if (m_systemBtnNewStateList[(int)eSystemIDData.Glory - 1] == (int)eHaveState.IsShow || m_systemBtnNewStateList[(int)eSystemIDData.HolyLand - 1] == (int)eHaveState.IsShow || m_systemBtnNewStateList[(int)eSystemIDData.ExploreNewArea - 1] == (int)eHaveState.IsShow)
        {
            m_systemBtnNewStateList[(int)eSystemIDData.Instance - 1] = (int)eHaveState.IsShow;
        }

        if (m_systemBtnNewStateList[(int)eSystemIDData.Glory - 1] == (int)eHaveState.Reset && m_systemBtnNewStateList[(int)eSystemIDData.HolyLand - 1] == (int)eHaveState.Reset && m_systemBtnNewStateList[(int)eSystemIDData.ExploreNewArea - 1] == (int)eHaveState.Reset)
        {
            m_systemBtnNewStateList[(int)eSystemIDData.Instance - 1] = (int)eHaveState.Reset;
        }

        // TowerActivityEntrance follows the same any-shown / all-reset rule over the three tower
        // activity states.
        if (m_systemBtnNewStateList[(int)eSystemIDData.TowerActivityWeek - 1] == (int)eHaveState.IsShow ||
            m_systemBtnNewStateList[(int)eSystemIDData.TowerActivity - 1] == (int)eHaveState.IsShow ||
            m_systemBtnNewStateList[(int)eSystemIDData.TowerActivityRush - 1] == (int)eHaveState.IsShow)
        {
            m_systemBtnNewStateList[(int)eSystemIDData.TowerActivityEntrance - 1] = (int)eHaveState.IsShow;
        }

        if (m_systemBtnNewStateList[(int)eSystemIDData.TowerActivityWeek - 1] == (int)eHaveState.Reset &&
            m_systemBtnNewStateList[(int)eSystemIDData.TowerActivity - 1] == (int)eHaveState.Reset &&
            m_systemBtnNewStateList[(int)eSystemIDData.TowerActivityRush - 1] == (int)eHaveState.Reset)
        {
            m_systemBtnNewStateList[(int)eSystemIDData.TowerActivityEntrance - 1] = (int)eHaveState.Reset;
        }
    }

    public List<int> GetSystemBtnNewStateList()
    {
        // Returns the live list, not a copy.
        return m_systemBtnNewStateList;
    }

    public bool GetSystemBtnNewState(eSystemIDData iType)
    {

        // Uses the same minus-one indexing as SetSystemBtnNewState.
        return m_systemBtnNewStateList[(int)iType - 1] == (int)eHaveState.IsShow ? true : false;
    }

    /// <summary>
    /// Each badge is added (never expiring) or removed based on the other modules' checks. RoleMain
    /// is shown if either the role module or the character-growth check reports a badge. The equip
    /// collection check runs first, and the draw-card module updates its own badge via
    /// OnUpdateDrawRetDot.
    /// </summary>
    public void SetHomePageRedDot()
    {
        Singleton<EquipModule>.Ins.CheckAndUpdate_forEqCollection();
        bool _IsSta = Singleton<RoleMainModule>.Ins.IsRedDotOpen();
        bool _IsLevelUp = Singleton<ItemModule>.Ins.IsRedDot_HomeCharacterGrowth();
        if (_IsSta || _IsLevelUp)
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.RoleMain);
        }
        else
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.RoleMain);
        }

        bool _IsItemLevelUp = Singleton<ItemModule>.Ins.IsRedDot_Homebackpack();
        if (_IsItemLevelUp)
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Backpack);
        }
        else
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Backpack);
        }

        bool isRoleLibOpen = Singleton<RoleLibraryNetWorkModule>.Ins.IsRedDot();

        if (isRoleLibOpen)
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.RoleLibrary);
        }
        else
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.RoleLibrary);
        }

        Singleton<DrawCardModule>.Ins.OnUpdateDrawRetDot();

        if (Singleton<ComposeModule>.Ins.IsRedDot())
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Compose);
        }
        else
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Compose);
        }
    }

}
