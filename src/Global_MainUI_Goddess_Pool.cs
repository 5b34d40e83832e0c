/*
 * Drives the wish-pool screen: on creation it syncs pool data through GoddessWishPoolModule and
 * then fills the title, reward icon, cost, remaining chances and end time in UpdateUI, while
 * Update ticks the countdown each frame and refreshes once it runs out. A wish click passes
 * through a chain of checks and a confirmation, then sends the request, stores the costs and works
 * out how much of the reward was gained. That amount is animated across five digit slots by
 * ChangeNumbers, which picks among the JumpNumber coroutines. When the animation finishes, the
 * reward frame opens and the loading overlay is closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;
using static RPSUtility;
using Convert = RPSUtility.Convert;

public class Global_MainUI_Goddess_Pool : MainUIBase
{
    /// <summary>
    /// Each member name is turned into a string with ToString and passed to GetGO, so it must match
    /// the child object's name exactly; renaming a member without renaming its object breaks the
    /// lookup.
    /// </summary>
    private enum enumUI
    {
        Text_Title,
        Text_Bonus,
        Item_root,
        Text_reciprocal,
        Text_Time,
        Text_tip,
        Text_TopBonus,
        Text_chance,
        btn_Text,
        btn_on,
        Num_Text,
        IconRoot,
        Model_Plane,
        Global_RedPoint,
        Btn_Close,
        Number1,
        Number2,
        Number3,
        Number4,
        Number5,
        btn_off,
        btn_off_Text
    }

    private GameObject changeItemIcon;
    private Text finishedCountDown;
    /// <summary>
    /// Five digit slots. Index 0 holds the Number5 slot and receives the units digit; index 4 holds
    /// the Number1 slot and receives the highest digit shown.
    /// </summary>
    private List<Text> numberList;
    /// <summary>
    /// Scrolling strips matched index for index with numberList. For each slot, an effect shows
    /// either its Text or its strip and hides the other.
    /// </summary>
    private List<ScrollRect> loopNumberList;
    private Text lastChanceText;
    private GameObject usedItemIconParent;
    private Text usedCost;
    private GameObject redPoint;
    private Text topRewardText;
    private GameObject rewardItemIcon;
    private GameObject usedItemIcon;
    /// <summary>
    /// DateTime.MinValue means no countdown is running; while it holds that value, Update blanks
    /// the timer text.
    /// </summary>
    public DateTime finishedTime;

    /// <summary>
    /// 收到要建立一個新的UI物件時
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        // 尋找User神殿許願池資料
        Singleton<GoddessWishPoolModule>.Ins.SyncGoddessWishPool(() =>{

            // 更新UI資訊
            UpdateUI();
            
            // UI初始化完畢
            UIInitEnd();
        });
    }

    public override void OnDirectlyCloseThisUI()
    {
    }

    /// <summary>
    /// 收到Esc的事件
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

        OnUIDismiss(() =>
        {
            // 關閉畫面
            DesrtoyUIView_MySelf();
            // Stops the digit coroutines started on this component, which ends any running
            // animation before its completion callback.
            StopAllCoroutines();
        });
    }

    /// <summary>
    /// 收到其他UI的通知事件
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// 由MainUIModule來呼叫的，用來通知更新各自的UI。
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        // Re-reads everything from the module state; the type argument and the extra objects are
        // not used.
        UpdateUI();
    }

    /// <summary>
    /// Caches child references and wires the buttons; UpdateUI, Update and the digit animations all
    /// read these fields.
    /// </summary>
    private void Awake()
    {
        // 文本制定
        GetGO(enumUI.Text_Title.ToString()).SetText(eGameText.UIPhrase.GoddessWishPool.wish_title);
        GetGO(enumUI.Text_Bonus.ToString()).SetText(eGameText.UIPhrase.GoddessWishPool.wish_reward);
        GetGO(enumUI.Text_reciprocal.ToString()).SetText(eGameText.UIPhrase.GoddessWishPool.wish_count_down);
        GetGO(enumUI.btn_Text.ToString()).SetText(eGameText.UIPhrase.GoddessWishPool.wish);
        GetGO(enumUI.btn_off_Text.ToString()).SetText(eGameText.UIPhrase.GoddessWishPool.wished);

        // 物件設定
        changeItemIcon = GetGO(enumUI.Item_root.ToString());
        finishedCountDown = GetGO(enumUI.Text_Time.ToString()).GetComponent<Text>();

        numberList = new List<Text>();
        // Slots are added from Number5 down to Number1, so a slot's list position equals its digit
        // place, units first.
        numberList.Add(GetGO(GetGO(enumUI.Number5.ToString()).transform, "Text").GetComponent<Text>());
        numberList.Add(GetGO(GetGO(enumUI.Number4.ToString()).transform, "Text").GetComponent<Text>());
        numberList.Add(GetGO(GetGO(enumUI.Number3.ToString()).transform, "Text").GetComponent<Text>());
        numberList.Add(GetGO(GetGO(enumUI.Number2.ToString()).transform, "Text").GetComponent<Text>());
        numberList.Add(GetGO(GetGO(enumUI.Number1.ToString()).transform, "Text").GetComponent<Text>());

        loopNumberList = new List<ScrollRect>();
        // Each strip is looked up under the same parent as its Text, which keeps the two lists
        // aligned by index.
        loopNumberList.Add(GetGO(numberList[0].transform.parent, "loopNumbers").GetComponent<ScrollRect>());
        loopNumberList.Add(GetGO(numberList[1].transform.parent, "loopNumbers").GetComponent<ScrollRect>());
        loopNumberList.Add(GetGO(numberList[2].transform.parent, "loopNumbers").GetComponent<ScrollRect>());
        loopNumberList.Add(GetGO(numberList[3].transform.parent, "loopNumbers").GetComponent<ScrollRect>());
        loopNumberList.Add(GetGO(numberList[4].transform.parent, "loopNumbers").GetComponent<ScrollRect>());
        // Strips start hidden, and only the digit effects switch them on.
        loopNumberList.ForEach((ScrollRect x) => { x.gameObject.SetActive(false); });

        lastChanceText = GetGO(enumUI.Text_chance.ToString()).GetComponent<Text>();
        usedItemIconParent = GetGO(enumUI.IconRoot.ToString());
        usedCost = GetGO(enumUI.Num_Text.ToString()).GetComponent<Text>();
        redPoint = GetGO(enumUI.Global_RedPoint.ToString());
        topRewardText = GetGO(enumUI.Text_TopBonus.ToString()).GetComponent<Text>();

        // 事件制定
        GetGO(enumUI.Btn_Close.ToString()).AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        // Only btn_on gets a click handler. btn_off, which UpdateUI shows when there is no used
        // item, gets none.
        GetGO(enumUI.btn_on.ToString()).AddComponent<BtnClickEvent>().OnBtnClickCall = OnWishClick;

        // 變數初始化
        CreateCharacter();
        // Keeps Update from showing a countdown until UpdateUI copies in an end time.
        finishedTime = DateTime.MinValue;
    }

    /// <summary>
    /// Checks run in order: remaining chances, then the held item amount, then a confirmation. Each
    /// failing check shows its message and returns before any request is sent.
    /// </summary>
    private void OnWishClick()
    {
        // 決定音效
        Singleton<SoundModule>.Ins.PlaySE("05_ClickToUse2");

        // 還有沒有剩餘
        if (Singleton<GoddessWishPoolModule>.Ins.GetLastAmount() <= 0)
        {
            SettingsModule settings = Singleton<SettingsModule>.Ins;
            // Reuses the remaining-chance phrase, filled with a literal "0".
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_title),
                string.Format(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.last_chance),"0"), () =>
            {
                UpdateUI();
            });
            return;
        }

        // 確認道具是否足夠
        if (Singleton<GoddessWishPoolModule>.Ins.GetUsedItemHasAmount() < Singleton<GoddessWishPoolModule>.Ins.GetUsedItemCost())
        {
            SettingsModule settings = Singleton<SettingsModule>.Ins;

            // When the cost is this one item ID, a shortfall opens the Diamond purchase window
            // instead of the not-enough dialog.
            if (Singleton<GoddessWishPoolModule>.Ins.GetUsedItem().itemID == 200000001)
            {
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
            }
            else
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_title),
                    settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_not_enough), () =>
                    {
                        UpdateUI();
                    });
            }
            return;
        }

        // The wish request is sent only from the callback, which runs after the cost of the used
        // item has gone through CheckUseDiamondWindow.
        Singleton<VipModule>.Ins.CheckUseDiamondWindow(Singleton<GoddessWishPoolModule>.Ins.GetUsedItem().itemID, Singleton<GoddessWishPoolModule>.Ins.GetUsedItemCost(), () =>
        {
            // 播放Loading
            Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

            Singleton<GoddessWishPoolModule>.Ins.MakeAWish((BuyGoddessWishRewardRes resPacket) =>
            {
                // 先存量
                foreach (GetObjClass costGetObjClass in resPacket.costList)
                {
                    // Costs are stored before the held reward amount is read below. If the reward
                    // is the same item as the cost, the difference is therefore taken against the
                    // amount left after paying.
                    Logic.SetToDataModule_ReturnDiff(costGetObjClass);
                }

                // Merges the gained list into one object. Only its first item decides the number
                // that is animated.
                GetObjClass getObjClass = Convert.GetObjClassMany_to_One(resPacket.gotList);
                // The gained list has not been written to ItemModule here, so this is the amount
                // held before the wish.
                Item getItem = Singleton<ItemModule>.Ins.GetItem(getObjClass.itemList[0].itemID);

                // The server amount is treated as the new total. For example, if 120 are held and
                // 470 are reported, 350 is animated; when the item is not held, the whole reported
                // amount is used.
                int targetAmount = 0;
                if (getItem == null)
                {
                    targetAmount = getObjClass.itemList[0].itemAmount;
                }
                else
                {
                    // 有的話則是增加的數量
                    targetAmount = getObjClass.itemList[0].itemAmount - getItem.amount;
                }

                // The reward frame waits until every digit has landed.
                StartCoroutine(ChangeNumbers(targetAmount, () =>{

                    // 開啟獲得畫面
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(Convert.GetObjClassMany_to_One(resPacket.gotList), true, () =>
                    {
                    },
                    null,
                    GlobalUIModule.eCongratutualType.CongratutualGet,
                    false,
                    string.Empty,
                    false);

                    // 關閉Loading
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                }));
            });
        });
    }

    /// <summary>
    /// Splits the amount into decimal digits, units first, and sets every slot to "?" before
    /// animating. In about 99 of 100 calls, all slots roll together on their strips; otherwise
    /// slots are revealed one after another, each with a randomly drawn effect. The callback runs
    /// after the last animation has finished.
    /// </summary>
    private IEnumerator ChangeNumbers(int number, Action callback)
    {
        int numberTemp = number;
        int newNumber = 0;
        List<int> numbers = new List<int>();
        numberList.ForEach(x => { x.text = "?"; });

        // Zero is added as a single digit, because the loop below would produce none for it.
        if (number == 0)
        {
            numbers.Add(number);
        }
        else
        {
            // For 347, the loop peels off 7, then 4, then 3, giving [7,4,3]. Subtracting the
            // remainder before dividing gives the same result as plain integer division for
            // positive values.
            while (numberTemp > 0)
            {
                newNumber = numberTemp % 10;
                numbers.Add(newNumber);

                numberTemp = (numberTemp - newNumber) / 10;
            }
        }


        // 滾動特效
        if (UnityEngine.Random.Range(0, 100) < 99)
        {

            // Pads with zeros so every slot has a digit. For [7,4,3] the bound is 5-3+2=4, so five
            // zeros are added for eight entries. Digits past the fifth are never shown.
            for (int i = 0; i <= numberList.Count - numbers.Count + 2; i++)
            {
                numbers.Add(0);
            }

            // 多一個位置給最後一個數字
            for (int i = 0; i < numberList.Count - 1; i++)
            {
                // The first four strips start without waiting, so they spin together. Slot i gets
                // 1+i extra circles, so higher places spin longer.
                numberList[i].gameObject.SetActive(false);
                loopNumberList[i].gameObject.SetActive(true);
                StartCoroutine(JumpNumber6(loopNumberList[i], numbers[i], 1 + i));
            }

            numberList[numberList.Count - 1].gameObject.SetActive(false);
            loopNumberList[numberList.Count - 1].gameObject.SetActive(true);
            // The last slot gets five circles, which is at least 150 steps against at most 147 for
            // slot 3. Because it has the most steps, waiting on it alone covers the whole set.
            yield return StartCoroutine(JumpNumber6(loopNumberList[numberList.Count - 1], numbers[numberList.Count - 1], 1 + (numberList.Count - 1)));
        }
        else
        {
            for (int i = 0; i < numberList.Count; i++)
            {
                // Slots above the highest digit are set to 0 after a 0.5 second pause.
                if (numbers.Count <= i)
                {
                    numberList[i].text = 0.ToString();
                    yield return new WaitForSeconds(0.5f);
                }
                else if (numbers.Count == i + 1 && numberList.Count > i + 1)
                {
                    // Applies only to the slot holding the highest digit when it is not the last
                    // slot. That slot draws one of five effects, including the slower fade of
                    // JumpNumber3 and the easing count of JumpNumber4.
                    int method = UnityEngine.Random.Range(0, 5);
                    switch (method)
                    {
                        case 0:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return StartCoroutine(JumpNumber1(numberList[i], numbers[i]));
                            break;
                        case 1:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return StartCoroutine(JumpNumber2(numberList[i], numbers[i]));
                            break;
                        case 2:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return StartCoroutine(JumpNumber3(numberList[i], numbers[i]));
                            break;
                        case 3:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return StartCoroutine(JumpNumber4(numberList[i], numbers[i]));
                            break;
                        case 4:
                            numberList[i].gameObject.SetActive(false);
                            loopNumberList[i].gameObject.SetActive(true);
                            yield return StartCoroutine(JumpNumber5(loopNumberList[i], numbers[i]));
                            break;
                        default:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return new WaitForSeconds(0.5f);
                            numberList[i].text = numbers[i].ToString();
                            break;
                    }
                }
                else
                {
                    // Lower digits, and a highest digit that sits in the last slot, draw one of
                    // three effects.
                    int method = UnityEngine.Random.Range(0, 3);
                    switch (method)
                    {
                        case 0:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return StartCoroutine(JumpNumber1(numberList[i], numbers[i]));
                            break;
                        case 1:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return StartCoroutine(JumpNumber2(numberList[i], numbers[i]));
                            break;
                        case 2:
                            numberList[i].gameObject.SetActive(false);
                            loopNumberList[i].gameObject.SetActive(true);
                            yield return StartCoroutine(JumpNumber5(loopNumberList[i], numbers[i]));
                            break;
                        default:
                            numberList[i].gameObject.SetActive(true);
                            loopNumberList[i].gameObject.SetActive(false);
                            yield return new WaitForSeconds(0.5f);
                            numberList[i].text = numbers[i].ToString();
                            break;
                    }
                }
            }
        }
        if (callback != null)
            callback();
    }

    private void CreateCharacter()
    {

    }

    /// <summary>
    /// Returns 0 when no data row exists for the current pool.
    /// </summary>
    private int GetBestReward()
    {
        GoddessWishData data = GetWishData();
        if (data == null)
            return 0;

        return data.MaxRewardCount;
    }

    private GoddessWishData GetWishData()
    {
        // Looks up the configuration row whose goddessID equals the module's current pool ID.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessWishData>(ExcelEnum.GoddessWishData.goddessID, Singleton<GoddessWishPoolModule>.Ins.nowPoolId);
    }

    /// <summary>
    /// Validates the pool first. A missing pool or an ended period shows a dialog whose OK closes
    /// the screen, and the method returns before touching any widget. Otherwise it rebuilds both
    /// icons and refreshes the texts, the button state and the end time.
    /// </summary>
    private void UpdateUI()
    {
        SettingsModule settings = Singleton<SettingsModule>.Ins;
        // A pool ID of -1, or no matching data row, counts as having no pool.
        if (Singleton<GoddessWishPoolModule>.Ins.nowPoolId == -1 || GetWishData() == null)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_title),
                settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_empty), () =>
                {
                    OnEscKeyCalled();
                });
            return;
        }

        // Compares against the module's end time, the same value that Update counts down to.
        if (Singleton<TimeModule>.Ins.ServerTime >= Singleton<GoddessWishPoolModule>.Ins.endTime)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_title),
                settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_finished), () =>
                {
                    OnEscKeyCalled();
                });
            return;
        }

        GoddessWishData wishData = GetWishData();
        topRewardText.text = string.Format(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.best_reward), GetBestReward(), wishData.goddessRewardID.name);
        GetGO(enumUI.Text_tip.ToString()).SetText(wishData.goddessTxt);

        // The old icon is destroyed on every refresh so repeated calls do not stack icons. The
        // field is set again in each icon callback once the new icon exists.
        if (rewardItemIcon != null)
        {
            DestroyImmediate(rewardItemIcon);
            rewardItemIcon = null;
        }

        if (rewardItemIcon == null)
        {
            int goddessRewardID = wishData.goddessRewardID.itemID;

            // Reward kinds are checked in order. A gem reward, or an ID that matches none of the
            // kinds, leaves no reward icon.
            if (goddessRewardID.IsItem())
            {
                Item goddessReward = new Item(goddessRewardID, 0);

                Singleton<GlobalIconModule>.Ins.GetItemIcon(goddessReward, (iItem, iItemIcon) =>
                {
                    iItemIcon.gameObject.AddChild(changeItemIcon);
                    rewardItemIcon = iItemIcon.gameObject;
                });
            }
            else if (goddessRewardID.IsEquip())
            {
                Equip goddessEquip = new Equip(goddessRewardID, 1);

                Singleton<GlobalIconModule>.Ins.GetEquipIcon(goddessEquip, (iEquip, iEquipIcon) =>
                {
                    iEquipIcon.gameObject.AddChild(changeItemIcon);
                    rewardItemIcon = iEquipIcon.gameObject;
                });
            }
            else if (goddessRewardID.IsGem())
            {
            }
            else if (goddessRewardID.IsRoleMain())
            {
                RoleMain goddessRole = new RoleMain(goddessRewardID);

                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(goddessRole, (iRoleMain, iRoleMainIcon) =>
                {
                    // Passes false to SetIconType_Role before attaching, the only icon kind given
                    // this extra step.
                    iRoleMainIcon.SetIconType_Role(false);
                    iRoleMainIcon.gameObject.AddChild(changeItemIcon);
                    rewardItemIcon = iRoleMainIcon.gameObject;
                }, false, true);
            }
            else if (goddessRewardID.IsCostumes())
            {
                Costume goddessCostume = new Costume(goddessRewardID, 0, eCostumeState.have);

                Singleton<GlobalIconModule>.Ins.GetCostumeIcon(goddessCostume, (iCostume, iCostumeIcon) =>
                {
                    iCostumeIcon.gameObject.AddChild(changeItemIcon);
                    rewardItemIcon = iCostumeIcon.gameObject;
                });
            }
        }

        if (usedItemIcon != null)
        {
            DestroyImmediate(usedItemIcon);
            usedItemIcon = null;
        }

        // Without a used item, the wish button is swapped for btn_off, the cost reads "--" and the
        // red point is hidden.
        ItemData usedItem = Singleton<GoddessWishPoolModule>.Ins.GetUsedItem();
        if (usedItem != null)
        {
            GetGO(enumUI.btn_on.ToString()).SetActive(true);
            GetGO(enumUI.btn_off.ToString()).SetActive(false);

            // The icon field is filled in the creation callback, so the destroy step above only
            // removes an icon whose creation has already completed.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(usedItem.uiAssetID, (iCreatePrefabGObj) =>
            {
                usedItemIcon = iCreatePrefabGObj;
                iCreatePrefabGObj.AddChild(usedItemIconParent);
            },false);

            int usedItemCost = Singleton<GoddessWishPoolModule>.Ins.GetUsedItemCost();
            usedCost.text = usedItemCost.ToString();
            // Shows the red point when the held amount covers the cost, the same condition
            // OnWishClick checks before sending a wish.
            redPoint.SetActive(Singleton<GoddessWishPoolModule>.Ins.GetUsedItemHasAmount() >= usedItemCost);
        }
        else
        {
            GetGO(enumUI.btn_on.ToString()).SetActive(false);
            GetGO(enumUI.btn_off.ToString()).SetActive(true);
            usedCost.text = "--";
            redPoint.SetActive(false);
        }

        // Formats the remaining wish count into the last_chance phrase.
        lastChanceText.text = string.Format(settings.GetGameText(eGameText.UIPhrase.GoddessWishPool.last_chance), Singleton<GoddessWishPoolModule>.Ins.GetLastAmount());

        // Types 1 and 2 both copy the module's end time. Any other type leaves finishedTime at its
        // previous value.
        if (wishData.type == 1)
        {
            finishedTime = Singleton<GoddessWishPoolModule>.Ins.endTime;
        }
        else if(wishData.type == 2)
        {
            finishedTime = Singleton<GoddessWishPoolModule>.Ins.endTime;
        }
    }

    /// <summary>
    /// Runs every frame, redrawing the countdown from server time rather than keeping its own
    /// timer.
    /// </summary>
    private void Update()
    {
        if (finishedTime != DateTime.MinValue)
        {
            TimeSpan ts = finishedTime - Singleton<TimeModule>.Ins.ServerTime;
            if (ts.TotalSeconds > 0)
            {
                // Fills the phrase with whole days and the remaining hours, minutes and seconds of
                // the span.
                finishedCountDown.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_last_day), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            }
            else
            {
                // Resets before calling UpdateUI. With server time past endTime, UpdateUI returns
                // at the finished check without setting finishedTime again, so the dialog is
                // raised once rather than every frame.
                finishedTime = DateTime.MinValue;
                UpdateUI();
            }
        }
        else
        {
            finishedCountDown.text = string.Empty;
        }
    }

    /// <summary>
    /// Shows 15 random digits 0.08 seconds apart, then the target after a 0.1 second pause, for
    /// about 1.3 seconds in all.
    /// </summary>
    private IEnumerator JumpNumber1(Text numberObj, int targetNumber)
    {
        for (int x = 0; x < 15; x++)
        {
            yield return new WaitForSeconds(0.08f);
            string randomNumber;
            do
            {
                // The integer Range excludes its upper bound, so the draw is 0 to 8. The loop
                // redraws until the digit differs from the one shown, so every flicker visibly
                // changes; on the first pass the text is "?", so any draw is accepted.
                randomNumber = UnityEngine.Random.Range(0, 9).ToString();
            } while (numberObj.text == randomNumber);

            numberObj.text = randomNumber;
        }

        yield return new WaitForSeconds(0.1f);
        numberObj.text = targetNumber.ToString();
    }

    /// <summary>
    /// Counts 0 to 9 and then 0 to 4 at 0.08 second steps, then shows the target.
    /// </summary>
    private IEnumerator JumpNumber2(Text numberObj, int targetNumber)
    {
        for (int x = 0; x < 15; x++)
        {
            yield return new WaitForSeconds(0.08f);
            numberObj.text = (x % 10).ToString();
        }

        yield return new WaitForSeconds(0.1f);
        numberObj.text = targetNumber.ToString();
    }

    /// <summary>
    /// Flickers like JumpNumber1, then fades the text out, swaps in the target and fades it back
    /// in. The fades run only when a TextGradient component is present.
    /// </summary>
    private IEnumerator JumpNumber3(Text numberObj, int targetNumber)
    {
        string randomNumber = "?";

        for (int x = 0; x < 15; x++)
        {
            yield return new WaitForSeconds(0.08f);
            do
            {
                randomNumber = UnityEngine.Random.Range(0, 9).ToString();
            } while (numberObj.text == randomNumber);

            numberObj.text = randomNumber;
        }

        yield return new WaitForSeconds(0.5f);

        TextGradient textGradient = numberObj.GetComponent<TextGradient>();
        if (textGradient != null)
        {
            for (int x = 0; x <= 20; x++)
            {
                // Alpha steps from 1 down to 0 in 21 steps, 0.03 seconds apart.
                textGradient.OverAllAlpha = (20 - x) / 20.0f;
                // Marks the Text's vertices dirty so the new alpha appears on the next rebuild.
                numberObj.SetVerticesDirty();
                yield return new WaitForSeconds(0.03f);
            }
        }

        yield return new WaitForSeconds(0.1f);

        numberObj.text = targetNumber.ToString();

        if (textGradient != null)
        {
            // Fades back in over 11 steps, from 0 to 1.
            for (float x = 0; x <= 10; x++)
            {
                textGradient.OverAllAlpha = x / 10;
                numberObj.SetVerticesDirty();
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    /// <summary>
    /// Counts upward one digit per step for 30+target steps. The last 10 to 14 steps slow down
    /// linearly before the target appears.
    /// </summary>
    private IEnumerator JumpNumber4(Text numberObj, int targetNumber)
    {
        // Rolling 30+target steps ends on (29+target)%10, one below the target, with 9 before 0.
        // The final swap therefore reads as the count continuing.
        int rollNumber = 30 + targetNumber;
        int normalSpeedIndex = rollNumber - UnityEngine.Random.Range(10, 15);

        for (int x = 0; x < rollNumber; x++)
        {
            if (x <= normalSpeedIndex)
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                // Example: for target 4, rollNumber is 34, and if Range returns 12 then
                // normalSpeedIndex is 22. At x=33 the wait is 0.05+0.25*11/12, about 0.279
                // seconds.
                yield return new WaitForSeconds(0.05f + 0.25f * (x - normalSpeedIndex) / (rollNumber - normalSpeedIndex));
            }

            numberObj.text = (x % 10).ToString();
        }

        yield return new WaitForSeconds(0.3f);
        numberObj.text = targetNumber.ToString();
    }

    /// <summary>
    /// Scrolls a strip through two full circles plus the target, moving 5 steps per digit. The
    /// scroll position is index/lerpMax with lerpMax 95, and index runs from 20 to 69.
    /// </summary>
    private IEnumerator JumpNumber5(ScrollRect scrollRectObj, int targetNumber)
    {
        int roolIndex = 20;
        int numberIndex = targetNumber;
        int numberCutRange = 5;
        int moreCircle = 2;
        // Example: for target 3, forCount is (20+3)*5=115. The final index is 115%50+20=35, so the
        // position ends at 35/95, about 0.368.
        int forCount = (10 * moreCircle + numberIndex) * numberCutRange;
        int lerpMax = (roolIndex - 1) * numberCutRange;
        int noUsedCount = 4 * numberCutRange;

        for (int x = 0; x <= forCount; x++)
        {
            int index = x % (10 * numberCutRange) + noUsedCount;
            scrollRectObj.verticalNormalizedPosition = Mathf.InverseLerp(0, lerpMax, index);

            // The last 80 steps wait 0.001 seconds longer each time, up to 0.08 seconds.
            // WaitForSeconds resumes no sooner than the next frame, so the earlier steps are paced
            // by frame rate.
            if (x < forCount - 80)
            {
                yield return new WaitForSeconds(0.001f);
            }
            else
            {
                yield return new WaitForSeconds(0.001f * (x - (forCount - 80)));
            }
        }
    }

    /// <summary>
    /// Uses the same scheme with 3 steps per digit and a caller-chosen number of circles, so the
    /// final index is 12+3*target.
    /// </summary>
    private IEnumerator JumpNumber6(ScrollRect scrollRectObj, int targetNumber, int moreCircleCount)
    {
        int roolIndex = 20;
        int numberIndex = targetNumber;
        int numberCutRange = 3;
        int moreCircle = moreCircleCount;
        // Example: for target 7 with 2 circles, forCount is 81. The final index is 81%30+12=33, so
        // the position ends at 33/57, about 0.579.
        int forCount = (10 * moreCircle + numberIndex) * numberCutRange;
        int lerpMax = (roolIndex - 1) * numberCutRange;
        int noUsedCount = 4 * numberCutRange;

        for (int x = 0; x <= forCount; x++)
        {
            int index = x % (10 * numberCutRange) + noUsedCount;
            scrollRectObj.verticalNormalizedPosition = Mathf.InverseLerp(0, lerpMax, index);

            // The last 20 steps slow down in 0.002 second increments, up to 0.04 seconds.
            if (x < forCount - 20)
            {
                yield return new WaitForSeconds(0.002f);
            }
            else
            {
                yield return new WaitForSeconds(0.002f * (x - (forCount - 20)));
            }
        }
    }

    /// <summary>
    /// Runs in two passes. The first spins whole circles from 0 at a steady 0.05 seconds per step.
    /// The second doubles the steps per digit to 6 and runs one circle plus the target, with each
    /// wait easing from 0.025 down to 0.02 seconds.
    /// </summary>
    private IEnumerator TestJumpNumber6(ScrollRect scrollRectObj, int targetNumber, int moreCircleCount)
    {
        int roolIndex = 20;
        int numberIndex = 0;
        int numberCutRange = 3;
        int moreCircle = moreCircleCount;
        int forCount = (10 * moreCircle + numberIndex) * numberCutRange;
        int lerpMax = (roolIndex - 1) * numberCutRange;
        int noUsedCount = 4 * numberCutRange;

        for (int x = 0; x <= forCount; x++)
        {
            int index = x % (10 * numberCutRange) + noUsedCount;
            scrollRectObj.verticalNormalizedPosition = Mathf.InverseLerp(0, lerpMax, index);

            yield return new WaitForSeconds(0.05f);
        }

        // After doubling, lerpMax is 114, noUsedCount is 24 and index runs from 24 to 83. For
        // target 5, forCount is 90 and the final index is 90%60+24=54.
        numberCutRange *= 2;
        numberIndex = targetNumber;
        forCount = (10 + numberIndex) * numberCutRange;
        lerpMax = (roolIndex - 1) * numberCutRange;
        noUsedCount = 4 * numberCutRange;

        for (int x = 0; x <= forCount; x++)
        {
            int index = x % (10 * numberCutRange) + noUsedCount;
            scrollRectObj.verticalNormalizedPosition = Mathf.InverseLerp(0, lerpMax, index);

            // InverseLerp(forCount, 0, x) is 1 at x=0 and 0 at x=forCount, so the extra delay
            // shrinks as the strip nears its stop.
            yield return new WaitForSeconds(0.02f + 0.005f * Mathf.InverseLerp(forCount, 0, x));
        }
    }
}
