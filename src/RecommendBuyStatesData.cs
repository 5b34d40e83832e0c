/*
 * Holds a recommendation ID paired with whether it has been bought, set at construction.
 */
using UnityEngine;

public class RecommendBuyStatesData {

	public RecommendBuyStatesData(int iRecommendID, bool iBuyState)
    {
        recommendID = iRecommendID;
        buyState = iBuyState;
    }
    public int recommendID { get; set; }
    public bool buyState { get; set; }
}
