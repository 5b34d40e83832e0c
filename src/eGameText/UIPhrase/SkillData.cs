namespace eGameText.UIPhrase
{
    //===================================
    // 스킬 설명
    // ============================
    public enum SkillData
    {
        // 스킬의 종류 ==============
        Stype_Flash, //순간기
        Stype_Singing, //영창기
        Stype_Counter, //반격
        Stype_Thorns, //가시
        Stype_Cast, //전도기
        Stype_KeepCount, //지속턴수
        Stype_KeepTime, //지속시간

        // 스킬 이펙트의 종류
        Etype_Buff, //버프
        Etype_DeBuff, //디버프
        Etype_Dmg, //가해
        Etype_Heal, //회복

        // 스킬 적용범위
        STarTeam_My, //나의 전체
        STarTeam_Enemy, //적 전체
        STarTeam_All, //전체
        STar_Rand, //무작위
        STar_Near, //전방
        STar_Far, //후방
        STar_HighHp, //HP가 가장 높은 대상
        STar_LowHp, //HP가 가장 낮은 대상
        STar_Singing, //영창기 캐스팅 중인 대상
        STar_Down, //쓰러진 대상
        STar_Freeze, //빙결 디버프에 걸린 대상
        STar_Burn, //화상 디버프에 걸린 대상
        STar_Shock, //감전 디버프에 걸린 대상
        STar_Stone, //석화 디버프에 걸린 대상
        STar_HighAtk, //최고 공격력을 가진 대상
        STar_Current, //현재 대상
        /// <summary>
        /// Ordinal target keys for the first to third target.
        /// </summary>
        STar_Num_1, //(숫자 1) 번째가 될 대상
        STar_Num_2, //(숫자 2) 번째가 될 대상
        STar_Num_3, //(숫자 3) 번째가 될 대상
        Star, //대상
        Star_Myself, //자신
        Star_All,

        /// <summary>
        /// Count keys take a number: seconds, a single count, or a repeated count.
        /// </summary>
        Count_Sec, // (숫자)초
        Count_Single, // (숫자)회의 
        Count_Multi, // (숫자)회

        Svalue_Per, // (퍼센트)%의
        Svalue_Fixed, // (정수)로 고정된 

        Edmg_Type_Phy, //패끊기
        Edmg_Type_Mag, //매오기
        Edmg_Type_True, //진오기
        Edmg_Type_Dot, //도트기

        Addition, //추가

        ExtraEffect, // 추가효과

        // 스킬 조건
        SE_NoChance,         //추가효과 발동 불가
        /// <summary>
        /// The two held-effect keys differ: one holds a count and the other a value.
        /// </summary>
        SE_EffectNum,        //추가효과 발동 유보 숫자
        SE_EffectRandom,     //추가효과 발동 유보 수치
        SE_EffectHpLess,     //HP (퍼센트) % 이하일 경우
        SE_EffectTimeSec,    //(숫자)초마다 
        SE_EffectTimeFor,    //(숫자)회마다 
        SE_EleAtt_Wind,      //바람에
        SE_EleAtt_Water,     //물에
        SE_EleAtt_Fire,      //불에
        SE_EleAtt_Earth,     //땅에
        SE_EleAtt_Dark,      //어둠에
        SE_EleAtt_Light,     //빛에
        SE_HasEffect,         //(문장)효과가 있을 경우
        SE_HasEffectBefore,   //(문장)효과가 걸려있다면 효과 강화
        Skill_cooldownSec,    //재사용 대기시간 (숫자)초 
        Skill_cooldownCount,  //재사용 대기턴수 (숫자)회
        Skill_mainCost,       //기력 (숫자) 소모
        Skill_subCost,        //기력 (숫자) 소모
        SE_Chance,            //(퍼센트) % 확률
        SE_AutoValue,         //(숫자) 증가 
        SE_AutoLvValue,       //레벨마다 (숫자) 증가 
        /// <summary>
        /// {0} is the fixed value written into the description.
        /// </summary>
        Skill_PercentFormat,  // {0}로 고정

        Skill_Chase,          //추가타
        STar_HighDef,         //방어력이 가장 높은 대상
    }
}
