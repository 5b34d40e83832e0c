namespace eGameText.UIPhrase
{
    /// <summary>
    /// Indexed tip keys; the _0 to _6 suffixes suggest index-based lookup, so the seven keys in
    /// each run should stay contiguous.
    /// </summary>
    public enum SkillTip
    {
        chase_0,//추가타
        chase_1,//추가타
        chase_2,//추가타
        chase_3,//추가타
        chase_4,//추가타
        chase_5,//추가타
        chase_6,//추가타
        counter_0,//반격
        interruption_0,//반격
        starter_0,//일반 시동기
        starter_1,//일반 시동기
        starter_2,//일반 시동기
        starter_3,//일반 시동기
        starter_4,//일반 시동기
        starter_5,//일반 시동기
        starter_6,//일반 시동기
        starterchase_0,//추가타
        starterchase_1,//추가타
        starterchase_2,//추가타
        starterchase_3,//추가타
        starterchase_4,//추가타
        starterchase_5,//추가타
        starterchase_6,//추가타
        battle_combo_0,//추가타
        battle_combo_1,//추가타
        battle_combo_2,//추가타
        battle_combo_3,//추가타
        battle_combo_4,//추가타
        battle_combo_5,//추가타
        battle_combo_6,//추가타
        battle_combo_Dmg,//추가타
        battle_combo_base,//추가타
    }
}
