using System.Collections.Generic;
using com.teldatia.game.protobuf;

/// <summary>
/// 存金活動內結構設計類別
/// 玩家累積金額switch => 滿足條件item資料
/// </summary>
public class DepositData
{
    #region Property

    /// <summary> 存金活動類型 </summary>
    public eActivityType activityType { get; private set; }
    /// <summary> 當前存金總數 </summary>
    public int nowAmount { get; private set; }
    /// <summary> 存金活動內各筆活動ID </summary>
    public List<int> dcID { get; private set; }
    /// <summary> 各類型存金活動名 </summary>
    public string name { get; private set; }

    #endregion

    #region Public Function

    #endregion

    #region Main Flow

    /// <summary> 建構式 </summary>
    /// <param name="iDepositType"></param>
    /// <param name="iNowAmount"></param>
    /// <param name="iDcID"></param>
    public DepositData(eActivityType iDepositType, int iNowAmount, List<int> iDcID, string iName)
    {
        // Values are fixed after construction; new amounts need a new DepositData.
        this.activityType = iDepositType;
        this.nowAmount = iNowAmount;
        // The list is stored as given, not copied.
        this.dcID = iDcID;
        name = iName;
    }

    # endregion
}
