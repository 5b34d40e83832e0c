/*
 * Builds the VIP growth activity panel: a scrolling list of mission items cloned from a template,
 * one button that either opens the purchase banner or claims every reward, and a 3D NPC shown
 * through a render texture with rotating dialogue. CreatUI is the entry point; it finds the
 * children, starts loading the NPC, builds the items and then calls UpdateUI. UpdateUI refreshes
 * each item and the button and sets the activity red dot to match. OnDestroy removes the render
 * camera, stops the dialogue coroutines and flags GrownUpModule with IsNeedUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UISpace;
using UnityEngine;
using UnityEngine.UI;


public class VIPGrownUp_UIView : SubUIBase, IActivitySubUI
{
    /// <summary>
    /// These names are turned into strings with ToString and looked up with GetGO, so each one must
    /// equal a child object's name.
    /// </summary>
    private enum VIPGrouwnUp_UI
    {
        Frame_dailymission,
        content,
        Model_Plane,
        Talk_frame,
        Btn_Allreceive,

        MAX
    }

    GameObject itemPrefab;

    GameObject rtCamera;
    GameObject rt3DRoot;
    GameObject npcTalkText;
    Animator npcAnimator;
    AnimatorController npcAnimController;

    List<GrownUp_Item> itemList;
    GameObject allReceiveBtn;

    public void CreatUI(GameObject iActivityParents)
    {
        itemPrefab = GetGO(VIPGrouwnUp_UI.Frame_dailymission.ToString());


        // The template gets GrownUp_Item here so every clone made in CreateItemList already
        // carries it.
        if (itemPrefab != null && itemPrefab.GetComponent<GrownUp_Item>() == null)
        {
            itemPrefab.AddComponent<GrownUp_Item>();
        }

        allReceiveBtn = GetGO(VIPGrouwnUp_UI.Btn_Allreceive.ToString());
        GrownUpModule mGrownModule = Singleton<GrownUpModule>.Ins;

        if (allReceiveBtn != null)
        {
            var btnClickEvent = allReceiveBtn.GetComponent<BtnClickEvent>();

            if (btnClickEvent == null)
            {
                btnClickEvent = allReceiveBtn.AddComponent<BtnClickEvent>();
            }

            btnClickEvent.OnBtnClickCall = OnAllReceiveClick;

            var txt = GetGO(allReceiveBtn.transform, "Text");
            // This label is only the initial state; UpdateButton later rewrites it or hides the
            // button.
            txt.SetText(mGrownModule.IsAlreadyBuy ?
                eGameText.UIPhrase.VIPGrownthUp.one_click_receive :
                eGameText.UIPhrase.VIPGrownthUp.buy_now);
        }

        var time = GetGO("Time");
        var time1 = GetGO(time.transform, "Text");
        time1.SetText(eGameText.UIPhrase.VIPGrownthUp.clear_all_mission);

        npcTalkText = GetGO(GetGO(VIPGrouwnUp_UI.Talk_frame.ToString()).transform, "Text");
        npcTalkText.SetText(string.Empty);
        CreateCharacterAndTalk();

        // If the pack has not been bought, the purchase banner opens as soon as the panel is
        // created.
        if (!mGrownModule.IsAlreadyBuy)
        {
            mGrownModule.OpenGrownUpBanner((open) =>
            {
            });
        }

        // CreateItemList must run before UpdateUI, because UpdateItemList iterates itemList, which
        // is null until it is built.
        CreateItemList();
        UpdateUI();
    }

    public void ReSetUI()
    {
    }

    public void UpdateUI()
    {
        UpdateItemList();
        UpdateButton();
    }

    private void OnDestroy()
    {
        if (null != rtCamera)
        {
            DestroyImmediate(rtCamera);
        }

        StopAllCoroutines();

        // The flag is set only when the module singleton still exists at teardown.
        if (Singleton<GrownUpModule>.isSingletonExist())
        {
            Singleton<GrownUpModule>.Ins.IsNeedUpdate = true;
        }
    }

    /// <summary>
    /// The same button buys or claims: before purchase it opens the banner, and after purchase it
    /// requests every reward at once.
    /// </summary>
    void OnAllReceiveClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("05_ClickToUse2");
        if (!Singleton<GrownUpModule>.Ins.IsAlreadyBuy)
        {
            Singleton<GrownUpModule>.Ins.OpenGrownUpBanner(null);
        }
        else
        {
            Singleton<GrownUpModule>.Ins.GetRewardAll((errorCode) =>
            {
            });
        }
    }

    #region 產生角色模型+對話
    /// <summary>
    /// Loading is chained: the render camera arrives first, the Model_Plane RawImage is pointed at
    /// its target texture, and then the NPC model is created, attached to the camera's "root" and
    /// greeted.
    /// </summary>
    void CreateCharacterAndTalk()
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_VIP", (iRTCameraGObj) =>
        {
            rtCamera = iRTCameraGObj;

            rt3DRoot = GetGO(rtCamera.transform, "root");

            GetGO(VIPGrouwnUp_UI.Model_Plane.ToString()).GetComponent<RawImage>().texture = GetGO(rtCamera.transform, "RTCamera").GetComponent<Camera>().targetTexture;

            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(GetTypeNpcAnimatorName(397000010, 1).systemNPCModel, (i3DModelObj) =>
            {
                i3DModelObj.AddChild(rt3DRoot);
                StartCoroutine(PlayNpcHelloAnimator(i3DModelObj));
            }, false);
        });

        
    }

    /// <summary>
    /// Sets IAPModule's NPC state to 1 and reads a type-1 line as the greeting. PlayNpcTalk is
    /// started by name, and the StopAllCoroutines call in OnDestroy also ends it.
    /// </summary>
    IEnumerator PlayNpcHelloAnimator(GameObject i3DModelObj)
    {
        npcTalkText.SetActive(true);

        npcAnimator = i3DModelObj.GetComponent<Animator>();
        Singleton<IAPModule>.Ins.m_NPCStatesType = 1;
        NPCDialogData mNpcInfo = GetTypeNpcAnimatorName(397000010, Singleton<IAPModule>.Ins.m_NPCStatesType);

        npcAnimator.Play(mNpcInfo.npcAction);
        npcTalkText.SetText(mNpcInfo.dialogText);

        StartCoroutine("PlayNpcTalk");

        yield break;
    }

    /// <summary>
    /// After one second, and then every five seconds until stopped, it shows a random type-2 line
    /// with its animation.
    /// </summary>
    IEnumerator PlayNpcTalk()
    {
        yield return new WaitForSeconds(1f);

        while (true)
        {
            yield return new WaitForSeconds(5);
            NPCDialogData mNpcInfo = GetTypeNpcAnimatorName(397000010, 2);

            npcTalkText.SetText(mNpcInfo.dialogText);
            npcAnimator.Play(mNpcInfo.npcAction);
        }
    }

    /// <summary>
    /// Picks a random entry among the dialogue rows matching both the id and the type. The integer
    /// Random.Range excludes its upper bound, so with 3 matches the index is 0, 1 or 2. With no
    /// matches the call gives 0, and indexing the empty list throws.
    /// </summary>
    public NPCDialogData GetTypeNpcAnimatorName(int iSystemNPCDialogId, int useType)
    {
        List<NPCDialogData> mList = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>()
            .Where(x => x.systemNPCDialogId == iSystemNPCDialogId && x.dialogType == useType).ToList();
        return mList[UnityEngine.Random.Range(0, mList.Count)];
    }
    #endregion


    #region 產生生產池 Item
    /// <summary>
    /// Each entry in grownUpDataList gets one clone under "content", numbered from 1; three entries
    /// become items 1, 2 and 3. The template is hidden afterwards so only the clones show.
    /// </summary>
    void CreateItemList()
    {
        var itemList = Singleton<GrownUpModule>.Ins.grownUpDataList;
        int idx = 1;

        this.itemList = new List<GrownUp_Item>();

        foreach (var item in itemList)
        {
            GameObject itemGo = Instantiate(itemPrefab, GetGO(VIPGrouwnUp_UI.content.ToString()).transform);
            GrownUp_Item itemBase = itemGo.GetComponent<GrownUp_Item>();
            if (itemBase == null)
            {
                itemBase = itemGo.AddComponent<GrownUp_Item>();
            }

            itemGo.SetActive(true);
            itemBase.setContent(item.growthID, idx++);
            this.itemList.Add(itemBase);
        }

        itemPrefab.SetActive(false);
    }

    void UpdateItemList()
    {
        itemList.ForEach(x => x.UpdateState());
    }

    /// <summary>
    /// There are three outcomes. If bought with something claimable, it shows the claim label and
    /// turns the red dot on. If bought with nothing claimable, it hides the button and turns the
    /// red dot off. If not bought, it shows the buy label and turns the red dot off.
    /// </summary>
    void UpdateButton()
    {
        allReceiveBtn.SetActive(true);

        var txt = GetGO(allReceiveBtn.transform, "Text");
        if (Singleton<GrownUpModule>.Ins.IsAlreadyBuy)
        {
            if (Singleton<GrownUpModule>.Ins.CanReceiveAll())
            {
                txt.SetText(eGameText.UIPhrase.VIPGrownthUp.one_click_receive);

                Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.GrownUp, eRedDotState.On);
            }
            else
            {
                allReceiveBtn.SetActive(false);

                Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.GrownUp, eRedDotState.Off);
            }
        }
        else
        {
            txt.SetText(eGameText.UIPhrase.VIPGrownthUp.buy_now);

            Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.GrownUp, eRedDotState.Off);
        }


    }
    #endregion

}
