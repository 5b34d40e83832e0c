/*
 * Holds one reward track's records, the player's current total and the next unclaimed target,
 * storing both numbers through a SimpleEncryption under two constant keys. The module sets the
 * target after sorting the records and refreshes the total each time it checks the red dot.
 */
using System.Collections.Generic;

/// <summary>用來編碼目前角色權重和目前下一個請求數</summary>
public class LibraryType
{
    public List<LibraryRecord> List_Record;

    #region 加密值輔助
    SimpleEncryption<string, int> m_simpleEncrytion_forImprotantData;
    const string KEY_CURRENT = "CurrentValue";
    const string KEY_TARGET = "TargetValue";
    int m_currentValue;
    int m_nextTargetValue;
    public LibraryType()
    {
        m_simpleEncrytion_forImprotantData = new SimpleEncryption<string, int>();
    }
    #endregion

    /// <summary> 是否要顯示紅點 </summary> 
    public bool IsRedDot()
    {
        // With every reward claimed the target is int.MaxValue, so this stays false; for example a
        // current total of 12 against a target of 10 gives true.
        return CurrentValue >= NextTargetValue;
    }

    /// <summary> 設置目前角色權重值 </summary>
    public void SetCurrentValue(int iValue)
    {
        EncryptValue(KEY_CURRENT, iValue);
    }

    /// <summary> 設置要領取的值 </summary>
    public void SetTargetValue(int iValue)
    {
        EncryptValue(KEY_TARGET, iValue);
    }

    /// <summary> 取得目前角色權重值 </summary>
    public int CurrentValue
    {
        get { return m_simpleEncrytion_forImprotantData[KEY_CURRENT]; }
    }
    /// <summary> 取得離目前最近,沒有被領取的目標值(如果為 int.MaxValue 就是指沒有剩下 </summary>
    public int NextTargetValue
    {
        get { return m_simpleEncrytion_forImprotantData[KEY_TARGET]; }
    }

    /// <summary> 編碼與設值 </summary>
    void EncryptValue(string iKEY, int iValue)
    {
        m_simpleEncrytion_forImprotantData.Add(iKEY, iValue);
    }

    int DecryptValue(string iKEY)
    {
        return m_simpleEncrytion_forImprotantData[iKEY];
    }

}
