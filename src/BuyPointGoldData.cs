/// <summary>
/// How many more times today the player may buy energy, gold (point gold) and skill points: the VIP
/// limit less what the server says was bought. The buy replies count them down.
/// </summary>
public class BuyPointGoldData
{
    public int buyEnergyCount;
    public int pointGoldCount;
    public int buySkillCount;

    public BuyPointGoldData(int iBuyEnergyCount, int iPointGoldCount, int iBuySkillCount)
    {
        buyEnergyCount = iBuyEnergyCount;
        pointGoldCount = iPointGoldCount;
        buySkillCount = iBuySkillCount;
    }
}
