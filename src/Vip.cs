/// <summary>
/// One VIP tier row; every field is set once by the constructor, except buyState, which stays
/// writable.
/// </summary>
public class Vip
{
	public Vip(int iVipLV, string iVipName, string iDepiction, OtherRewardData iVipGiftReward, int iPrice, int iSellPrice, int iVipExp, int iBuyState)
	{
		vipLV = iVipLV;
		vipName = iVipName;
		depiction = iDepiction;
		vipGiftReward = iVipGiftReward;
		price = iPrice;
        sellPrice = iSellPrice;
		vipExp = iVipExp;
        buyState = iBuyState;
	}

	/// <summary>
	/// 規則為Vip#的＃
	/// </summary>
	public int vipLV { get; private set; }

	/// <summary>
	/// VIP的名稱
	/// </summary>
	public string vipName { get; private set; }

	/// <summary>
	/// 描述
	/// </summary>
	public string depiction { get; private set; }

	/// <summary>
	/// VIP禮包獎勵，當玩家購買VIP禮包時，直接到手獎勵
	/// </summary>
	/// <value>The reward data.</value>
	public OtherRewardData vipGiftReward { get; private set; }

	/// <summary>
	/// VIP禮包的價格
	/// </summary>
	public int price { get; private set; }

    /// <summary>
    /// 升到這等VIP後，現在購買此一VIP資格時 可取代VIP紅卡可額外贈與多少星鑽的數值
    /// </summary>
    /// <value>The sell price.</value>
    public int sellPrice { get; private set; }

	/// <summary>
	/// 這個VIPLV需要得到多少VIP經驗值
	/// </summary>
	public int vipExp { get; private set; }

	/// <summary>
	/// VIP 購買狀態
	/// </summary>
	public int buyState { get; set; }
}
