/*
 * Wraps one library reward setting together with its reward previews, which are looked up once in
 * the constructor. CompareTo puts unreceived records first, then orders by library ID ascending;
 * the module sorts its lists with it and reads the first unreceived record as the next target.
 */
using System;
using System.Collections.Generic;

public class LibraryRecord : System.IComparable<LibraryRecord>
{
    RoleLibraryRewardData m_rewardData;
    List<PreviewModule.PreviewBase> m_list_previewBas;

    public LibraryRecord(RoleLibraryRewardData iRewardData)
    {
        m_rewardData = iRewardData;
        m_list_previewBas = Singleton<PreviewModule>.Ins.GetList_PreviewBaseBy(m_rewardData.libraryreward);
    }

    public int CompareTo(LibraryRecord iOtherRecord)
    {
        if (IsReceived() && iOtherRecord.IsReceived() == false)
        {
            return 1;
        }
        else if (IsReceived() == false && iOtherRecord.IsReceived())
        {
            return -1;
        }
        return m_rewardData.libraryID.CompareTo(iOtherRecord.m_rewardData.libraryID);
    }

    /// <summary>
    /// Formats libraryText with the target count as argument {0}; for example "Collect {0} stars"
    /// with count 30 gives "Collect 30 stars".
    /// </summary>
    public string Name { get { return string.Format(m_rewardData.libraryText, GetTargetValue()); } }

    /// <summary> 取得此獎勵的目標值 </summary>
    public int GetTargetValue() { return m_rewardData.count; }
    public bool IsCanRequest(int iCurrentValue)
    {
        return IsReceived() == false && (iCurrentValue >= GetTargetValue());
    }

    #region toString

    /// <summary> 取得此獎勵是否被領取過了 </summary>
    public bool IsReceived() { return m_rewardData.IsReceived(); }

    public RoleLibraryRewardData ToSetting()
    {
        return m_rewardData;
    }

    public PreviewModule.PreviewBase ToPreviewReward()
    {
        if (m_list_previewBas.Count > 0)
        {
            return m_list_previewBas[0];
        }
        return null;
    }

    public int GetRewardAmount()
    {
        // Returns 0 when there is no preview, since null is never a PreviewItem, or when the first
        // preview is another kind.
        if (ToPreviewReward() is PreviewModule.PreviewItem)
        {
            return (ToPreviewReward() as PreviewModule.PreviewItem).ToReward().amount;
        }
        return 0;
    }
    #endregion
}
