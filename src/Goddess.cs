/*
 * Holds a goddess's ID, serial ID and state together with its GoddessData row, which is looked up
 * once during construction; a missing row is logged. The three-argument constructor takes server
 * values, while the ID-only one builds a locked entry with serial 0. Negative serials are logged
 * and ignored, so the earlier value stays.
 */
using ExcelEnum;
using UnityEngine;

//Equip:裝備 = Goddess:神裝
public class Goddess
{
    private GoddessData m_GoddessSettings;
    private int m_numberSerialID;
    private eGoddessState m_GoddessState;
	public Goddess(int igoddessID, int igoddessSID,eGoddessState useState)
	{
		goddessID = igoddessID;
		goddessSerialID = igoddessSID;
        goddessState = useState;
        SetGoddessSetting(igoddessID);
    }

    public Goddess(int igoddessID)
    {
        goddessID = igoddessID;
        goddessSerialID = 0;
        goddessState = eGoddessState.locked;
        SetGoddessSetting(igoddessID);
    }
    private void SetGoddessSetting(int iGoddessID)
	{
		// The field is null on every fresh instance, so the lookup always runs once from each
		// constructor.
		if (m_GoddessSettings == null)
		{
            m_GoddessSettings = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessData>
				(ExcelEnum.GoddessData.goddessID, iGoddessID);
            if ( m_GoddessSettings == null)
            {
                Debug.LogError("GoddessData物件的欄位GoddessSetting是null, " + " equipID = " + iGoddessID);
            }
		}
	}

    /// <summary>
    /// Logs an error on every read while the row is missing and still returns null.
    /// </summary>
    public GoddessData GoddessDataSetting
    {
        get
        {
			if (m_GoddessSettings == null)
			{
				Debug.LogError("GoddessData物件的欄位GoddessDataSetting是null, " + " GoddessID = " + goddessID);
			}
			return m_GoddessSettings;
        }
    }


    public int goddessID { get; private set; }
    public int goddessSerialID
    {
        get
        {
            return m_numberSerialID;
        }
        set
        {
            // A negative value keeps the earlier serial, which is 0 on a new instance.
            if (value < 0)
            {
                Debug.Log("GoddessID = " + m_numberSerialID + ",序號  < 0, 是一隻假女神化身資料");
            }
            else
            {
                m_numberSerialID = value;
            }
        }
    }
	public eGoddessState goddessState
	{
		get
		{
			return m_GoddessState;
		}
		set
		{
            m_GoddessState = value;
		}
	}
}
