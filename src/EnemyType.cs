/*
 * Folds a list of EnemyTypeData rows into one set of enemy modifiers. The first non-null row
 * supplies the ID, display flag and scale. Each other per-ten-thousand stat starts at 10000 and is
 * multiplied by every row's value, so rows stack. Skill switches, element and AI number come from
 * the first row that sets them; a later row setting them again is logged as an error and ignored.
 * A null or empty list leaves every default.
 */
using System.Collections.Generic;

public sealed class EnemyType
{
    public int enemyTypeID = -1;
    public sbyte eliteDisplay;
    /// <summary>
    /// Values are in 1/10000 units, so 10000 means ×1.0; scale is copied from the first row, not
    /// multiplied.
    /// </summary>
    public int eliteScale_per = 10000;
    public int eliteHp_per = 10000;
    public int eliteDmgAmp_per = 10000;
    public int eliteDmgRdc_per = 10000;
    public int eliteHeal_per = 10000;
    public int eliteBarrier_per = 10000;
    public int eliteManaAmp_per = 10000;
    public int eliteCcRes_per = 10000;
    public int eliteAtkHaste_per = 10000;
    public int eliteCdHaste_per = 10000;
    public RoleElementData customEle;
    public string aiNum = string.Empty;
    
    /// <summary>
    /// -1 means unset; the constructor treats any value of 0 or more as already set.
    /// </summary>
    public int activeSkillSW = -1;
    public int loopSkillSW = -1;
    public int awakeSkillSW = -1;

    /// <summary>
    /// Divisor that turns a per-ten-thousand value into a factor.
    /// </summary>
    const float mRate = 10000f;

    public EnemyType(List<EnemyTypeData> iEnemyTypes)
    {
        if( iEnemyTypes == null || iEnemyTypes.Count == 0 )
        {
            return;
        }

        foreach(EnemyTypeData data in iEnemyTypes)
        {
            if( data == null )
                continue;

            // enemyTypeID stays -1 until a row sets it, so this normally runs once; a row whose
            // own enemyTypeID is -1 lets the next row run it again.
            if( this.enemyTypeID == -1 )
            {
                this.enemyTypeID = data.enemyTypeID;

                this.eliteDisplay = data.eliteDisplay;
                this.eliteScale_per = data.eliteScale_per;
            }

            // Example: rows with 15000 and 12000 give 10000×1.5 = 15000, then 15000×1.2 = 18000,
            // with FloatToInt applied after each step.
            this.eliteHp_per            = BattleFormula.FloatToInt( this.eliteHp_per            * ( data.eliteHp_per / mRate ) );
            this.eliteDmgAmp_per        = BattleFormula.FloatToInt( this.eliteDmgAmp_per        * ( data.eliteDmgAmp_per / mRate ) );
            this.eliteDmgRdc_per        = BattleFormula.FloatToInt( this.eliteDmgRdc_per        * ( data.eliteDmgRdc_per / mRate ) );
            this.eliteHeal_per          = BattleFormula.FloatToInt( this.eliteHeal_per          * ( data.eliteHeal_per / mRate ) );
            this.eliteBarrier_per       = BattleFormula.FloatToInt( this.eliteBarrier_per       * ( data.eliteBarrier_per / mRate ) );
            this.eliteManaAmp_per       = BattleFormula.FloatToInt( this.eliteManaAmp_per       * ( data.eliteManaAmp_per / mRate ) );
            this.eliteCcRes_per         = BattleFormula.FloatToInt( this.eliteCcRes_per         * ( data.eliteCcRes_per / mRate ) );
            this.eliteAtkHaste_per      = BattleFormula.FloatToInt( this.eliteAtkHaste_per      * ( data.eliteAtkHaste_per / mRate ) );
            this.eliteCdHaste_per       = BattleFormula.FloatToInt( this.eliteCdHaste_per       * ( data.eliteCdHaste_per / mRate ) );

            if( data.normalAtkSwitch >= 0 )
            {
                if (this.activeSkillSW >= 0)
                {
                    UnityEngine.Debug.LogError("重複設定 normalAtkSwitch EnemyTypeData : " + data.enemyTypeID);
                }
                else
                    this.activeSkillSW = data.normalAtkSwitch;
            }

            if (data.loopSkillSwitch >= 0)
            {
                if (this.loopSkillSW >= 0)
                {
                    UnityEngine.Debug.LogError("重複設定 loopSkillSW EnemyTypeData : " + data.enemyTypeID);
                }
                else
                    this.loopSkillSW = data.loopSkillSwitch;
            }

            if (data.awakeningSkillSwitch >= 0)
            {
                if (this.awakeSkillSW >= 0)
                {
                    UnityEngine.Debug.LogError("重複設定 awakeSkillSW EnemyTypeData : " + data.enemyTypeID);
                }
                else
                    this.awakeSkillSW = data.awakeningSkillSwitch;
            }

            if (data.roleElementSwitch != null)
            {
                if (this.customEle != null)
                {
                    UnityEngine.Debug.LogError("重複設定 RoleElementSwitch EnemyTypeData : " + data.enemyTypeID);
                }
                else
                    this.customEle = data.roleElementSwitch;
            }

            // An AI number counts only if it has at least two characters and isn't "-1".
            if( string.IsNullOrEmpty( data.aiNum ) == false && data.aiNum.Length >= 2 && data.aiNum != "-1" )
            {
                if( string.IsNullOrEmpty( this.aiNum ) )
                {
                    this.aiNum = data.aiNum;
                }
                else
                {
                    UnityEngine.Debug.LogError("重複設定 aiNum on EnemyTypeData : " + data.aiNum );
                }
            }
        }
    }

    /// <summary>
    /// Lists only the ID, display and stat fields, one per line; skill switches, element and AI
    /// number are left out.
    /// </summary>
    public override string ToString()
    {
        string str = string.Empty;

        str += "enemyTypeID : " + this.enemyTypeID + "\n";
        str += "eliteDisplay : " + this.eliteDisplay + "\n";
        str += "eliteScale_per : " + this.eliteScale_per + "\n";
        str += "eliteHp_per : " + this.eliteHp_per + "\n";
        str += "eliteDmgAmp_per : " + this.eliteDmgAmp_per + "\n";
        str += "eliteDmgRdc_per : " + this.eliteDmgRdc_per + "\n";
        str += "eliteHeal_per : " + this.eliteHeal_per + "\n";
        str += "eliteBarrier_per : " + this.eliteBarrier_per + "\n";
        str += "eliteManaAmp_per : " + this.eliteManaAmp_per + "\n";
        str += "eliteCcRes_per : " + this.eliteCcRes_per + "\n";
        str += "eliteAtkHaste_per : " + this.eliteAtkHaste_per + "\n";
        str += "eliteCdHaste_per : " + this.eliteCdHaste_per + "\n";

        return str;
    }
}
