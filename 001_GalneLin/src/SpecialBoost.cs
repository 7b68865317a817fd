using UnityEngine;
using Custom.UFE;

/// <summary>
/// The special boost: once activated it fills its owner's special-move gauge by BoostPercent
/// percent of the whole gauge, spread over GuageRefillTimer seconds (at once when that is 0), and
/// is then over.
/// </summary>
[System.Serializable]
public class SpecialBoost : BoostBase
{
    float m_fBoostPercent;
    float m_fGuageRefillTimer;
    /// <summary>
    /// Seconds of the refill still to run while the boost is active.
    /// </summary>
    float m_fRefillTimeLeft;

    public SpecialBoost(string a_strBoostID)
        : base(a_strBoostID)
    {
    }

    /// <summary>
    /// Copy constructor; _boostBase must actually be a SpecialBoost or the casts throw.
    /// </summary>
    public SpecialBoost(BoostBase _boostBase)
        : base(_boostBase)
    {
        this.BoostPercent = ((SpecialBoost)_boostBase).BoostPercent;
        this.GuageRefillTimer = ((SpecialBoost)_boostBase).GuageRefillTimer;
    }

    ~SpecialBoost()
    {
    }

    public float BoostPercent
    {
        get { return m_fBoostPercent; }
        set { m_fBoostPercent = value; }
    }

    public float GuageRefillTimer
    {
        get { return m_fGuageRefillTimer; }
        set { m_fGuageRefillTimer = value; }
    }

    public override void BoostActivated()
    {
        base.BoostActivated();
        m_fRefillTimeLeft = m_fGuageRefillTimer;
        MyCharacterController.MyVFXHandler.StartBoostVFX(MyCharacterController.MyZombieConfig.MyZombie.Type, BoostStringID, new BodyPart[] { BodyPart.head }, m_fGuageRefillTimer, true);
        if (m_fRefillTimeLeft <= 0)
        {
            MyCharacterController.GaugeMgr.AddSPPercent(m_fBoostPercent);
            EndBoost();
        }
    }

    public override void Update()
    {
        base.Update();
        if (bIsActive)
        {
            // Each frame adds its share of the fill: with 60 percent over 3 seconds, a 0.5 second
            // frame adds 10 percent.
            float l_step = Mathf.Min(Time.deltaTime, m_fRefillTimeLeft);
            MyCharacterController.GaugeMgr.AddSPPercent(m_fBoostPercent * l_step / m_fGuageRefillTimer);
            m_fRefillTimeLeft -= l_step;
            if (m_fRefillTimeLeft <= 0)
            {
                EndBoost();
            }
        }
    }

    /// <summary>
    /// Player 1 and player 2 use different unequip paths; other player types stay equipped.
    /// </summary>
    private void EndBoost()
    {
        m_fRefillTimeLeft = 0;
        bIsActive = false;
        switch (MyCharacterController.MyPlayerType)
        {
            case Player.Player1:
                UnEquipPlayerBoost();
                break;
            case Player.Player2:
                UnequipThisBoost();
                break;
        }
    }
}
