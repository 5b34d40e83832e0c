namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys that pick a text colour rather than a phrase. The three area keys share LightGray but
    /// stay separate keys.
    /// </summary>
    public enum TextColor
    {
        White,                  // 字色: white
        Black,                  // 字色: Black
        Brown,                  // 字色: Brown
        Red,                    // 字色: Red
        Yellow,                 // 字色: Yellow (명암 white와 비슷)
        EasyArea,               // 字色: LightGray
        NormalArea,             // 字色: LightGray
        HardArea,               // 字色: LightGray
        YellowOrange,           // 字色: YellowOrange
        PurpleDark,             // 字色: PurpleDark
        SkillPhyDmg,
        SkillMagDmg,
        SkillTrueDmg,
        SkillHeal,

        TipBlue,
        TipPurple,
        TipWhite,
        TipeGreen,

        DeepOrange,//OrangeRed
        LightOrange,//yellowOrange

        FemalePink,//LightPink
        MaleLightBlue,//DodgerBlue

        Light,
        Fire,
        Nix,
        Dark,
        Wind,

        EquipDownColor,//DarkOrange
        EquipUpColor,//force

        AbColor_Black,
        AbColor_Green,
        AbColor_Blue,
        AbColor_Purple,
        AbColor_Golden,

    	Active,
    	Loop,
    	Passive,
    	Awake,

        Quality_Blue,
        Quality_3D_Green,
        Quality_3D_Blue,
        Quality_3D_Purple,
        Quality_3D_Golden,

        DailyMission_Activity,

        /// <summary>
        /// One colour per equipment element, in the same order as the element keys in
        /// ElementEffectUI apart from holy and light.
        /// </summary>
        EquipElement_Fire,
        EquipElement_Water,
        EquipElement_Wind,
        EquipElement_Earth,
        EquipElement_Light,
        EquipElement_Dark,


        Compose_Not_Enough,// 合成消耗
        Blue2, NonAbColor_Blue,

    }
}
