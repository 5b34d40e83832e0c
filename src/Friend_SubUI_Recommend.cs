/*
 * Holds one private flag; its two public methods have empty bodies.
 */
using UnityEngine.UI;
using UnityEngine;

public class Friend_SubUI_Recommend : SubUIBase
{
    private bool m_isGetPart2List;

    public void CheckIsEndOfNextPage()
    {
    }

    public void SetFriendMainUI(Friend_MainUI iFriendMainUI)
    {
    }
}
