/*
 * Holds one button's settings for a dialog with several buttons: label, color kind, click action,
 * gray state and cost. The static factories all build through Create, which resolves the label
 * text with RPSUtility.Logic.GetGameTxt and replaces a null callback with one that does nothing.
 * The diamond and ad-reward factories then set Cost or the gray flag on the instance that Create
 * returns.
 */
using UnityEngine.UI;
using System;

public class ManyBtnInfo
{
    public string btnName = string.Empty;  //按鈕的文字

    public enum ManyBtnInfoColorType
    {
        Normal,                      //一般
        Diamond,                      //鑽石
        AdReward,          //是為看廣告得獎勵
    }

    public ManyBtnInfoColorType btnColorType;  //按鈕的顏色種類

    /// <summary>
    /// The no-op default keeps the action callable on an instance built with new and no
    /// initializer.
    /// </summary>
    public Action ClickCallBack = () => { };  //點按時要呼叫的 Function

    public bool IsGray = false;      //是否為disable 的灰階狀態  //預設為普遍的類型

    /// <summary>
    /// Only CreateDiamond sets this; other factories leave it at 0.
    /// </summary>
    public int Cost;

    //==========

    static ManyBtnInfo Create(ManyBtnInfoColorType btnColorType, Action iClick_Callback, object ieGameTxt, params object[] iParams)
    {
        ManyBtnInfo iManyBtnInfo = new ManyBtnInfo()
        {
            btnColorType = btnColorType,
            btnName = RPSUtility.Logic.GetGameTxt(ieGameTxt, iParams),
            //如果傳遞進來的是 null，則要聲請一個根本不做事情的 Function 去取代
            ClickCallBack = iClick_Callback == null ? () => { } : iClick_Callback
        };
        return iManyBtnInfo;
    }


    /// <summary>
    /// Changes the given instance in place and returns that same instance.
    /// </summary>
    static ManyBtnInfo ReturnGrayStyle(ManyBtnInfo iManyBtnInfo)
    {
        iManyBtnInfo.IsGray = true;
        return iManyBtnInfo;
    }


    public static ManyBtnInfo CreateConfirm(Action iClick_Callback = null)
    {
        return CreateNormal(iClick_Callback, eGameText.UIPhrase.Global.Confirm_text);
    }


    public static ManyBtnInfo CreateCancel(Action iClick_Callback = null)
    {
        return CreateNormal(iClick_Callback, eGameText.UIPhrase.Global.Cancel_text);
    }


    public static ManyBtnInfo CreateNormal(Action iClick_Callback, object ieGameTxt)
    {
        return Create(ManyBtnInfoColorType.Normal, iClick_Callback, ieGameTxt);
    }


    /// <summary>
    /// Uses the buy text as the label; note the argument order differs from the other overload.
    /// </summary>
    public static ManyBtnInfo CreateDiamond(Action iClick_Callback, int iCostDiamond)
    {
        return CreateDiamond(eGameText.UIPhrase.Global.buy, iCostDiamond, iClick_Callback);
    }


    public static ManyBtnInfo CreateDiamond(object ieGameTxt, int iCostDiamond, Action iClick_Callback = null)
    {
        ManyBtnInfo iManyBtnInfo = Create(ManyBtnInfoColorType.Diamond, iClick_Callback, ieGameTxt);
        iManyBtnInfo.Cost = iCostDiamond;
        
        return iManyBtnInfo;
    }

    /// <summary>
    /// iParams are passed to the label lookup along with ieGameTxt; iIsGray marks the button gray.
    /// </summary>
    public static ManyBtnInfo CreateAdReward(bool iIsGray, Action iClick_Callback, object ieGameTxt, params object[] iParams)
    {
        ManyBtnInfo iManyBtnInfo = Create(ManyBtnInfoColorType.AdReward, iClick_Callback, ieGameTxt, iParams);

        return iIsGray ? ReturnGrayStyle(iManyBtnInfo) : iManyBtnInfo;
    }
}
