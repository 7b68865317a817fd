using UnityEngine;

/// <summary>
/// The reflexes boost: once activated, every quick-time event of the fight gets QTEAdditionalTime
/// more seconds. It stays active for the rest of the fight.
/// </summary>
[System.Serializable]
public class ReflexesBoost : BoostBase
{
    float m_fQTEAdditionalTime;

    public ReflexesBoost(string a_strBoostID)
        : base(a_strBoostID)
    {
    }

    /// <summary>
    /// Copy constructor; _boostBase must actually be a ReflexesBoost or the cast throws.
    /// </summary>
    public ReflexesBoost(BoostBase _boostBase)
        : base(_boostBase)
    {
        this.QTEAdditionalTime = ((ReflexesBoost)_boostBase).QTEAdditionalTime;
    }

    ~ReflexesBoost()
    {
    }

    public float QTEAdditionalTime
    {
        get { return m_fQTEAdditionalTime; }
        set { m_fQTEAdditionalTime = value; }
    }

    /// <summary>
    /// The extra time is added once per activation; it stacks on the quick-time events' own time.
    /// </summary>
    public override void BoostActivated()
    {
        base.BoostActivated();
        MyCharacterController.LvlController.QTEMgr.ConfigureQTEReflexes(m_fQTEAdditionalTime);
    }
}
