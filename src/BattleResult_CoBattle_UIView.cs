/*
 * Result view that adds nothing to its base except calling UIInitEnd from Start to mark setup as
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleResult_CoBattle_UIView : BattleResult_BaseUIView
{
    #region 公共函式

    #region 生命週期
    private void Awake()
    {

    }

    private void Start()
    {
        UIInitEnd();
    }
    #endregion



    #region 初始化
    #endregion

    #region 自訂函式
    #endregion

    #region 清單
    #endregion

    #endregion
}
