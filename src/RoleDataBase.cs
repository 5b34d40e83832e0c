/*
 * Holds one set of role stats as plain values that other code writes and reads. Each public
 * property is a direct get/set over one private field, with no clamping, rounding, validation,
 * change notification or derived computation, so a read returns exactly the last value written.
 * Whole-number stats are kept as int and the rest as float, and every field starts at zero until a
 * caller assigns it. Nothing is summed here, so any totalling is done by the caller before the
 * setter is called, and a later write simply overwrites an earlier one.
 */
using UnityEngine;

/// <summary>
/// A class, so instances are shared by reference: every holder of the same instance sees each
/// write, and no copy method is defined here for getting independent stats.
/// </summary>
public class RoleDataBase
{
    /// <summary>
    /// First of the five int stats. Plain C# addition on them wraps silently on overflow in the
    /// default unchecked context (int.MaxValue + 1 becomes int.MinValue), and the setter stores
    /// whatever arrives.
    /// </summary>
    private int m_TotalHP;

    private int m_TotalPhysicalAtk;

    private int m_TotalMagicAtk;

    private int m_TotalPhyDef;

    private int m_TotalMagDef;

    /// <summary>
    /// From here every stat is float, so fractional values are kept as given. Whether a value is a
    /// fraction or a percentage is set by the code that writes and reads it, not here.
    /// </summary>
    private float m_TotalDmgAmp;

    private float m_TotalDmgRdc;

    private float m_TotalPhyDmgRdc;

    private float m_TotalMagDmgRdc;

    /// <summary>
    /// The six element attack fields pair by element name with the six resistance fields starting
    /// at m_TotalWaterElemRes. The pairing is by name only; nothing here links or compares them.
    /// </summary>
    private float m_TotalWaterElemAtk;

    private float m_TotalEarthElemAtk;

    private float m_TotalWindElemAtk;

    private float m_TotalFireElemAtk;

    private float m_TotalLightElemAtk;

    private float m_TotalDarkElemAtk;

    private float m_TotalWaterElemRes;

    private float m_TotalEarthElemRes;

    private float m_TotalWindElemRes;

    private float m_TotalFireElemRes;

    private float m_TotalLightElemRes;

    private float m_TotalDarkElemRes;

    private float m_TotalHit;

    private float m_TotalDDg;

    private float m_TotalCrit;

    private float m_TotalCritAmp;

    private float m_TotalPhyDefPen;

    private float m_TotalMagDefPen;

    private float m_TotalBlk;

    private float m_TotalBlkRdc;

    private float m_TotalHealAmp;

    private float m_TotalManaAmp;

    private float m_TotalAtkSpeed;

    private float m_TotalAtkAddSpeed;

    private float m_TotalHPRcv;

    private float m_TotalMPRcv;

    private float m_TotalCCRdc;

    /// <summary>
    /// These four have explicit zero initializers, which match the C# default for the fields above,
    /// so every field of a new instance starts at 0 or 0f.
    /// </summary>
    private float mTotalCDHaste = 0f;

    /// <summary>
    /// Exposed through TotalBaseDmg rather than a matching name, so a search for the property name
    /// will not find this field.
    /// </summary>
    private int mBaseDmg = 0;

    private float mTotalccTimeRes = 0f;

    /// <summary>
    /// Read and written by TotalStarPlus; only the field carries the Value suffix.
    /// </summary>
    private float mTotalStarPlusValue = 0f;

    /// <summary>
    /// Setter stores the value unchanged, so zero or negative values are accepted. Assigning
    /// replaces rather than adds: TotalHP = 100 followed by TotalHP = 30 leaves 30.
    /// </summary>
    public int TotalHP
    {
        get
        {
            return m_TotalHP;
        }
        set
        {
            m_TotalHP = value;
        }
    }

    public int TotalPhysicalAtk
    {
        get
        {
            return m_TotalPhysicalAtk;
        }
        set
        {
            m_TotalPhysicalAtk = value;
        }
    }

    public int TotalMagicAtk
    {
        get
        {
            return m_TotalMagicAtk;
        }
        set
        {
            m_TotalMagicAtk = value;
        }
    }

    public int TotalPhyDef
    {
        get
        {
            return m_TotalPhyDef;
        }
        set
        {
            m_TotalPhyDef = value;
        }
    }

    public int TotalMagDef
    {
        get
        {
            return m_TotalMagDef;
        }
        set
        {
            m_TotalMagDef = value;
        }
    }

    public float TotalDmgAmp
    {
        get
        {
            return m_TotalDmgAmp;
        }
        set
        {
            m_TotalDmgAmp = value;
        }
    }

    public float TotalDmgRdc
    {
        get
        {
            return m_TotalDmgRdc;
        }
        set
        {
            m_TotalDmgRdc = value;
        }
    }

    public float TotalPhyDmgRdc
    {
        get
        {
            return m_TotalPhyDmgRdc;
        }
        set
        {
            m_TotalPhyDmgRdc = value;
        }
    }

    public float TotalMagDmgRdc
    {
        get
        {
            return m_TotalMagDmgRdc;
        }
        set
        {
            m_TotalMagDmgRdc = value;
        }
    }

    public float TotalWaterElemAtk
    {
        get
        {
            return m_TotalWaterElemAtk;
        }
        set
        {
            m_TotalWaterElemAtk = value;
        }
    }

    public float TotalEarthElemAtk
    {
        get
        {
            return m_TotalEarthElemAtk;
        }
        set
        {
            m_TotalEarthElemAtk = value;
        }
    }

    public float TotalWindElemAtk
    {
        get
        {
            return m_TotalWindElemAtk;
        }
        set
        {
            m_TotalWindElemAtk = value;
        }
    }

    public float TotalFireElemAtk
    {
        get
        {
            return m_TotalFireElemAtk;
        }
        set
        {
            m_TotalFireElemAtk = value;
        }
    }

    public float TotalLightElemAtk
    {
        get
        {
            return m_TotalLightElemAtk;
        }
        set
        {
            m_TotalLightElemAtk = value;
        }
    }

    public float TotalDarkElemAtk
    {
        get
        {
            return m_TotalDarkElemAtk;
        }
        set
        {
            m_TotalDarkElemAtk = value;
        }
    }

    public float TotalWaterElemRes
    {
        get
        {
            return m_TotalWaterElemRes;
        }
        set
        {
            m_TotalWaterElemRes = value;
        }
    }

    public float TotalEarthElemRes
    {
        get
        {
            return m_TotalEarthElemRes;
        }
        set
        {
            m_TotalEarthElemRes = value;
        }
    }

    public float TotalWindElemRes
    {
        get
        {
            return m_TotalWindElemRes;
        }
        set
        {
            m_TotalWindElemRes = value;
        }
    }

    public float TotalFireElemRes
    {
        get
        {
            return m_TotalFireElemRes;
        }
        set
        {
            m_TotalFireElemRes = value;
        }
    }

    public float TotalLightElemRes
    {
        get
        {
            return m_TotalLightElemRes;
        }
        set
        {
            m_TotalLightElemRes = value;
        }
    }

    public float TotalDarkElemRes
    {
        get
        {
            return m_TotalDarkElemRes;
        }
        set
        {
            m_TotalDarkElemRes = value;
        }
    }

    public float TotalHit
    {
        get
        {
            return m_TotalHit;
        }
        set
        {
            m_TotalHit = value;
        }
    }

    public float TotalDDg
    {
        get
        {
            return m_TotalDDg;
        }
        set
        {
            m_TotalDDg = value;
        }
    }

    public float TotalCrit
    {
        get
        {
            return m_TotalCrit;
        }
        set
        {
            m_TotalCrit = value;
        }
    }

    public float TotalCritAmp
    {
        get
        {
            return m_TotalCritAmp;
        }
        set
        {
            m_TotalCritAmp = value;
        }
    }

    public float TotalPhyDefPen
    {
        get
        {
            return m_TotalPhyDefPen;
        }
        set
        {
            m_TotalPhyDefPen = value;
        }
    }

    public float TotalMagDefPen
    {
        get
        {
            return m_TotalMagDefPen;
        }
        set
        {
            m_TotalMagDefPen = value;
        }
    }

    public float TotalBlk
    {
        get
        {
            return m_TotalBlk;
        }
        set
        {
            m_TotalBlk = value;
        }
    }

    public float TotalBlkRdc
    {
        get
        {
            return m_TotalBlkRdc;
        }
        set
        {
            m_TotalBlkRdc = value;
        }
    }

    public float TotalHealAmp
    {
        get
        {
            return m_TotalHealAmp;
        }
        set
        {
            m_TotalHealAmp = value;
        }
    }

    public float TotalManaAmp
    {
        get
        {
            return m_TotalManaAmp;
        }
        set
        {
            m_TotalManaAmp = value;
        }
    }

    /// <summary>
    /// TotalAtkSpeed and TotalAtkAddSpeed use separate fields. Setting one never updates the other,
    /// and combining them is left to callers.
    /// </summary>
    public float TotalAtkSpeed
    {
        get
        {
            return m_TotalAtkSpeed;
        }
        set
        {
            m_TotalAtkSpeed = value;
        }
    }

    public float TotalAtkAddSpeed
    {
        get
        {
            return m_TotalAtkAddSpeed;
        }
        set
        {
            m_TotalAtkAddSpeed = value;
        }
    }

    public float TotalHPRcv
    {
        get
        {
            return m_TotalHPRcv;
        }
        set
        {
            m_TotalHPRcv = value;
        }
    }

    public float TotalMPRcv
    {
        get
        {
            return m_TotalMPRcv;
        }
        set
        {
            m_TotalMPRcv = value;
        }
    }

    /// <summary>
    /// TotalCCRdc and TotalccTimeRes (further down) are independent fields, so writing one leaves
    /// the other unchanged.
    /// </summary>
    public float TotalCCRdc
    {
        get
        {
            return m_TotalCCRdc;
        }
        set
        {
            m_TotalCCRdc = value;
        }
    }

    /// <summary>
    /// Backed by a field with the mName prefix instead of m_Name; it behaves as the same
    /// pass-through.
    /// </summary>
    public float TotalCDHaste
    {
        get
        {
            return mTotalCDHaste;
        }
        set
        {
            mTotalCDHaste = value;
        }
    }

    /// <summary>
    /// The only int among the last four stats. A float needs an explicit cast before assignment,
    /// and that cast truncates toward zero, so 12.9f becomes 12.
    /// </summary>
    public int TotalBaseDmg
    {
        get
        {
            return mBaseDmg;
        }
        set
        {
            mBaseDmg = value;
        }
    }

    public float TotalccTimeRes
    {
        get
        {
            return mTotalccTimeRes;
        }
        set
        {
            mTotalccTimeRes = value;
        }
    }

    /// <summary>
    /// Reads and writes mTotalStarPlusValue directly, with no scaling.
    /// </summary>
    public float TotalStarPlus
    {
        get
        {
            return mTotalStarPlusValue;
        }
        set
        {
            mTotalStarPlusValue = value;
        }
    }
}
