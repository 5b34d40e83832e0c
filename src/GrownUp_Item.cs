/*
 * Shows one growth-reward row: a title and a task line, up to two reward icons, a receive button
 * and a received marker. setContent loads the row's data by id, fills the texts and icons, and
 * calls UpdateState, which can be called again later to redraw only the button and marker.
 */
using UnityEngine;

public class GrownUp_Item : SubUIBase
{
	private enum enumGrownUp_UI
	{
		Text_titlemission,
		Text_mission,
		MissionIcon_Root1,
		MissionIcon_Root2,
		Btn_receive,
		Strengthen_Text,
		Recieved
    }

	#region ElementUI


	private GameObject title;
    private GameObject content;
    private UnityEngine.UI.Text nowProgress;
    private GameObject[] reward;
    private GameObject complete;
    private GameObject receiveButton;
    #endregion


    private int setId;

    private void Awake()
    {
        // Two icon roots, so a row shows at most two rewards.
        reward = new GameObject[2];
        reward[0] = GetGO(enumGrownUp_UI.MissionIcon_Root1.ToString());
        reward[1] = GetGO(enumGrownUp_UI.MissionIcon_Root2.ToString());

        title = GetGO(enumGrownUp_UI.Text_titlemission.ToString());
        content = GetGO(enumGrownUp_UI.Text_mission.ToString());

        complete = GetGO(enumGrownUp_UI.Recieved.ToString());
        receiveButton = GetGO(enumGrownUp_UI.Btn_receive.ToString());
        var btnEvent = receiveButton.GetComponent<BtnClickEvent>();
        // Reuses an existing click component so only one handler is attached.
        if (btnEvent == null) btnEvent = receiveButton.AddComponent<BtnClickEvent>();
        btnEvent.OnBtnClickCall = OnReceiveClick;
        ExtendFunction.SetText(GetGO(enumGrownUp_UI.Strengthen_Text.ToString()), eGameText.UIPhrase.VIPGrownthUp.receive);


    }


    void Start()
    {

    }

    /// <summary>
    /// id selects the growth data; index is only put into the title format. Unknown ids leave the
    /// row untouched.
    /// </summary>
    public void setContent(int id, int index)
    {
        setId = id;

        GrowthCeremonyData data = Singleton<GrownUpModule>.Ins.GetGrowthData(setId);
        if (data == null) return;

        int nowLevel = Singleton<PlayerModule>.Ins.lv;
        ExtendFunction.SetText(title, string.Format(data.titleText, index));
        ExtendFunction.SetText(content, string.Format(data.growthText, data.count));

        UpdateState();

        for (int i = 0; i < 2; i++)
        {
            // Stops at the reward count, so a row with one reward fills only the first root.
            if (data.growthreward.Count <= i) break;

            // The icons arrive after the loop has moved on, so each keeps its own slot.
            int slot = i;
            int objId = data.growthreward[slot].chgToObjID;

            if (ExtendFunction.IsItem(objId))
            {
                var item = new Item(objId, 0);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    Utility.AddChild(iItemIcon.gameObject, reward[slot]);
                    // Item icons show the reward's minAmount; the other reward kinds show no
                    // amount.
                    iItemIcon.SetNum(data.growthreward[slot].minAmount);

                });
            }
            else if (ExtendFunction.IsEquip(objId))
            {
                var equip = new Equip(objId, 1);
                Singleton<GlobalIconModule>.Ins.GetEquipIcon(equip, (iEquip, iEquipIcon) =>
                {
                    Utility.AddChild(iEquipIcon.gameObject, reward[slot]);
                }
                                );

            }
            else if (ExtendFunction.IsGem(objId))
            {
            }
            else if (ExtendFunction.IsRoleMain(objId))
            {
                RoleMain ladyMain = new RoleMain(objId);
                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(ladyMain, (iRoleMain, iRoleMainIcon) =>
                {

                    iRoleMainIcon.SetIconType_Role(false);
                    Utility.AddChild(iRoleMainIcon.gameObject, reward[slot]);
                }
                               , false,true);
            }
            else if (ExtendFunction.IsCostumes(objId))
            {
                Singleton<GlobalIconModule>.Ins.GetCostumeIcon(new Costume(objId, 0, eCostumeState.have), (iCostume, iCostumeIcon) =>
                {
                    Utility.AddChild(iCostumeIcon.gameObject, reward[slot]);
                }
                              );
            }
            else
            {

                Debug.LogWarning("It cant handle for setting id : " + objId);
            }     
        }

    }

    public void UpdateState()
    {

        GrowthCeremonyData data = Singleton<GrownUpModule>.Ins.GetGrowthData(setId);
        if (data == null) return;
        complete.SetActive(Singleton<GrownUpModule>.Ins.IsAlreadyBuy && data.IsReceived);
        // The button needs the growth package bought, the reward not yet taken and the player
        // level at least data.count. Example: count 30 shows it at level 30 but hides it at level
        // 29.
        receiveButton.SetActive(Singleton<GrownUpModule>.Ins.IsAlreadyBuy && (!data.IsReceived) && (data.count <= Singleton<PlayerModule>.Ins.lv));

    }

    private void OnReceiveClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("05_ClickToUse2");
        // Only the button sound and the request are handled here; the row is not redrawn by this
        // click.
        Singleton<GrownUpModule>.Ins.GetReward(setId, (success) =>
        {

        }
        );

    }




}
