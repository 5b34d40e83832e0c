/*
 * Builds a shareable result scene. SetShareUI resets the load counters, turns the loading overlay
 * on, finds the buttons, score text and HUD template, and wires Share and Next to the caller's
 * callback. It activates the share camera and loads a prefab holding a 3D camera and five hero
 * anchors. In that load callback it reactivates one actor group and hides two others. For each
 * non-null own-team actor it requests a 3D model at the matching anchor, with a cloned HUD that
 * tracks the model and shows a name, icon and score. mNeedCount counts requested models and
 * LoadModelFInish counts finished ones; the overlay is lifted when the two meet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using com.teldatia.game.protobuf;

public class Global_BattleResultShare_UIVIew : MainUIBase
{
	/// <summary>
	/// EnumToStringArray turns these names, minus None and Max, into the anchor object names. Actor
	/// index i lands on hero_0(i+1).
	/// </summary>
	public enum eRT_HeroPos
	{
		None = -1,

		hero_01 = 0,
		hero_02,
		hero_03,
		hero_04,
		hero_05,
		Max
	}
	/// <summary>
	/// GetGOs looks up these names, and each value indexes Hero2DGO. The names and their order must
	/// match the children of the HUD template.
	/// </summary>
	public enum e2DHeroGo
	{
		None = -1,

		IconRoot = 0,
		Name_Text,
		Num_Text,
	}
	/// <summary>
	/// Holds the parts of one cloned HUD group: the follower component, the group root and its
	/// named children.
	/// </summary>
	public class BaseHero2DMember
	{
		public UIFollowTarget HUD;
		public GameObject Hero2DMainRoot;
		public GameObject[] Hero2DGO;
		/// <summary>
		/// Looks for ActorRoots on the object, then on its direct children, and takes the first
		/// match.
		/// </summary>
		public void SetHUDFollow(GameObject iGo)
		{
			if (iGo == null) return;
			ActorRoots _tempActorRoot = iGo.GetComponent<ActorRoots>();
			if (_tempActorRoot == null)
			{
				for (int i = 0; i < iGo.transform.childCount; i++)
				{
					_tempActorRoot = iGo.transform.GetChild(i).GetComponent<ActorRoots>();
					if (_tempActorRoot != null) break;
				}
			}

			// Without ActorRoots the HUD follows the model's own transform.
			if (_tempActorRoot == null)
			{
				Debug.LogError("ActorRoot 為空~!!");
				HUD.target = iGo.transform;
				return;
            }

			// With ActorRoots present, the HUD follows UI_Root when it exists, or the object's
			// transform otherwise. Only this path enables the follower.
			if (HUD != null)
			{
				if (_tempActorRoot.UI_Root != null)
					HUD.target = _tempActorRoot.UI_Root.transform;
				else
				{
					HUD.target = iGo.transform;
					Debug.LogError("UI Root Is NUll~!! Check Again~!!");
				}
				HUD.enabled = true;
			}
        }

		/// <summary>
		/// Friendly-hero variant: shows the icon root, then fills it when the role icon
		/// arrives.
		/// </summary>
		public void SetUIInfo(RoleMain iRoleMain ,int iScore){
            this.Hero2DMainRoot.SetActive(true);

            this.Hero2DGO[(int)e2DHeroGo.Name_Text].GetComponent<Text>().text = iRoleMain.Name;
            this.Hero2DGO[(int)e2DHeroGo.IconRoot].SetActive(true);
			this.Hero2DGO[(int)e2DHeroGo.Num_Text].GetComponent<Text>().text = iScore.ToString();

		   	// The icon arrives asynchronously. AddChild_OnlyMe places it under IconRoot.
		   	Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRoleMain, (iICon , iRoleMainIcon) => {

                  if (iRoleMainIcon == null) return;

				Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, Hero2DGO[(int)e2DHeroGo.IconRoot]);
            
			}, false, true);

		}

		/// <summary>
		/// Shows the account nickname and the player's social picture in place of the role name and
		/// icon.
		/// </summary>
		public void SetUIInfo(com.teldatia.game.protobuf.IconClass iIconClass , int iScore)
        {
            this.Hero2DMainRoot.SetActive(true);
            this.Hero2DGO[(int)e2DHeroGo.Name_Text].GetComponent<Text>().text = iIconClass.accNickName;

            this.Hero2DGO[(int)e2DHeroGo.IconRoot].SetActive(true);
			this.Hero2DGO[(int)e2DHeroGo.Num_Text].GetComponent<Text>().text = iScore.ToString();

            Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iIconClass, PlayerIcon.ePlayerIconType.SOCIAL_PIC, (iICon , iPlayerIcon) =>
            {
                if (iPlayerIcon == null) return;
                Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, Hero2DGO[(int)e2DHeroGo.IconRoot]);
            });
        }
	}
	/// <summary>
	/// Anchors found in the share prefab, indexed by actor index; filled in the prefab load
	/// callback.
	/// </summary>
	private GameObject[] m3DModelPos;

	/// <summary>
	/// HUD template cloned once per loaded hero.
	/// </summary>
	GameObject mHud;
	GameObject mShareBtn;
	GameObject mNextBtn;
    Text mNumText;
    int mNowCount;
    int mNeedCount;
    Camera m3DCamera;

    /// <summary>
    /// Asset name of the share-scene prefab holding the 3D camera and hero anchors.
    /// </summary>
    private string RT_CameraName = "Share_hero_root";


    public override void OnCreateUISend(params object[] iObject)
    {
        
    }

    public override void OnEscKeyCalled()
    {
        // Unlike the result views, Esc here dismisses and destroys the view.
        OnUIDismiss(() => {
          DesrtoyUIView_MySelf();
        });
    }
    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }


    /// <summary>
    /// Returns the enum names in value order and skips None and Max in any letter case. Kept names
    /// keep their original case: eRT_HeroPos gives hero_01 to hero_05.
    /// </summary>
    public string[] EnumToStringArray<T>()
	{
		List<string> _tl = new List<string>();
		foreach (var name in Enum.GetNames(typeof(T)))
		{
			if (name == null)
				continue;

			string _tempStr = name.ToString().ToLower();
			if (_tempStr == "none" || _tempStr == "max")
				continue;

			_tl.Add(name.ToString());
		}
		return _tl.ToArray();
	}

    void Start()
    {
        UIInitEnd();
    }
    /// <summary>
    /// Next always runs iCallBack. Share runs it only when the post reports success. The loading
    /// overlay stays on until LoadModelFInish lifts it.
    /// </summary>
    public void SetShareUI(Action iCallBack , int iScore){
        
        mNowCount = 0;
        mNeedCount = 0;
        Singleton<LoadingViewModule>.Ins.Loading(true);
        this.mShareBtn = GetGO(this.transform, "Share_Btn");
        this.mNextBtn = GetGO(this.transform, "NextLevel_Btn");
        this.mNumText = GetGO(this.transform, "NumText").GetComponent<Text>();
        this.mNumText.text = iScore.ToString();
        this.mHud = GetGO(this.transform, "HUD");

        if (mShareBtn != null)
        {
            mShareBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                Debug.Log("Share");
                 // The second callback turns the overlay on while posting; the third receives the
                 // success flag and turns it off.
                 TeldatiaFacebook_PORPG.instance.TakeScreenShotAndPost("", 
                 ()=>{
                      Singleton<LoadingViewModule>.Ins.Loading(true);
                 },
                 (iState)=>{
                     Singleton<LoadingViewModule>.Ins.Loading(false);
                     if (iState && iCallBack != null) {
						iCallBack();
					}
                 });
                   
            };
        }
        if (mNextBtn != null)
        {
            mNextBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                Debug.Log("Next");
                if (iCallBack != null) {
                    iCallBack();
                }
            };
        }

        // The share camera is activated only when a StartBattle object exists.
        if (Singleton<BattleCenter>.Ins.StartBattle != null) {
            GameObject _cameraRightGO = Singleton<BattleCenter>.Ins.StartBattle.GetComponent<StartBattle>().GetShareCamera();
            if (_cameraRightGO != null) {
                _cameraRightGO.SetActive(true);
            }
        }

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(RT_CameraName,
		(iRT_Share) => {
			if (iRT_Share == null) { 
				return; 
			}
			// The prefab is parented under BattleResRoot and placed 2000 units up in local space.
			iRT_Share.transform.parent = Singleton<BattleCenter>.Ins.BattleResRoot ;
			iRT_Share.transform.localPosition = new Vector3(0 ,2000 ,0);
            this.m3DCamera = GetGO(iRT_Share.transform , "main_Camera").GetComponent<Camera>();
			// Fills the anchors by the eRT_HeroPos names.
			m3DModelPos = GetGOs(iRT_Share.transform, EnumToStringArray<eRT_HeroPos>());
			Actor[] _actors = null;

			_actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
			if (_actors != null)
			{
				for (int i = 0; i < _actors.Length; i++)
				{
					if (_actors[i] != null)
					{
						_actors[i].gameObject.SetActive(true);
					}
				}
			}

			_actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_NPC, eTargetTeam.Our, -1);
			if (_actors != null)
			{
				for (int i = 0; i < _actors.Length; i++)
				{
					if (_actors[i] != null)
					{
						_actors[i].gameObject.SetActive(false);
					}
				}
			}

			// mNeedCount counts each requested model. _num copies i so that each callback keeps
			// its own index.
			_actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
            for (int i = 0; i < _actors.Length; i++)
			{
                if(_actors[i] == null) continue;
				_actors[i].gameObject.SetActive(false);
                mNeedCount++;
                int _num = i; 
				// The model is built from the role's model ID and star level.
				Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(_actors[_num].memberData.RoleMain.RoleModelID
                , _actors[_num].memberData.RoleMain.StarLv
                ,(iGO)=>{
                    Utility.AddChild(iGO, this.m3DModelPos[_num], false);
                    BaseHero2DMember tempHero2DMember = new BaseHero2DMember();

                    // The HUD clone sits beside the template. It tracks the model through the 3D
                    // camera and maps onto the 2D UI camera.
                    GameObject TempHudGroup = GameObject.Instantiate(mHud);
                    Utility.AddChild(TempHudGroup ,mHud.transform.parent.gameObject, false);
                    TempHudGroup.SetActive(true);
                    tempHero2DMember.Hero2DMainRoot = TempHudGroup ;
                    tempHero2DMember.HUD = TempHudGroup.AddComponent<UIFollowTarget>();
                    tempHero2DMember.HUD.gameCamera = m3DCamera;
                    tempHero2DMember.HUD.uiCamera = Singleton<CameraModule>.Ins.Camera2D;
                    tempHero2DMember.Hero2DGO = GetGOs(TempHudGroup.transform, EnumToStringArray<e2DHeroGo>());
                    tempHero2DMember.SetHUDFollow(iGO);    

                    // A friend icon class found by serialID switches the HUD to the account
                    // variant. Otherwise the role's own name and icon are shown.
                    com.teldatia.game.protobuf.IconClass _iconclass = Singleton<WorldBossModule>.Ins.GetFriendIconClass(_actors[_num].memberData.RoleMain.serialID);
                    if (_iconclass == null)
                    {
                        tempHero2DMember.SetUIInfo(_actors[_num].memberData.RoleMain , Singleton<BattleCenter>.Ins.GetSingleActorScore(_actors[_num]));
                    }
                    else
                    {
                        tempHero2DMember.SetUIInfo(_iconclass , Singleton<BattleCenter>.Ins.GetSingleActorScore(_actors[_num]));
                    }

                    // Called last, so the overlay is lifted only after this HUD is fully set up.
                    LoadModelFInish();
				},false);
				              
				
			}
           
		},false);
  }
    /// <summary>
    /// With three requested models, mNeedCount is 3, and the third finished callback brings
    /// mNowCount to 3 and lifts the overlay.
    /// </summary>
    void LoadModelFInish() {
        mNowCount++;
        if (mNowCount >= mNeedCount) {
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }
    }
}
