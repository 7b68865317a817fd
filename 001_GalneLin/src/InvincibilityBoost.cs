using UnityEngine;
using Custom.UFE;

/// <summary>
/// The invincibility boost: for InvincibilityTimerSecs seconds the damage its owner takes is
/// multiplied by InvincibilityMultiplier (0 takes none), then damage is back to normal.
/// </summary>
[System.Serializable]
public class InvincibilityBoost : BoostBase
{
    float m_fInvincibilityTimerSecs;
    float m_fInvincibilityMultiplier;
    /// <summary>
    /// Seconds still to run while the boost is active.
    /// </summary>
    float m_fTimeLeft;

    public InvincibilityBoost(string a_strBoostID)
        : base(a_strBoostID)
    {
    }

    /// <summary>
    /// Copy constructor; _boostBase must actually be an InvincibilityBoost or the casts throw.
    /// </summary>
    public InvincibilityBoost(BoostBase _boostBase)
        : base(_boostBase)
    {
        this.InvincibilityTimerSecs = ((InvincibilityBoost)_boostBase).InvincibilityTimerSecs;
        this.InvincibilityMultiplier = ((InvincibilityBoost)_boostBase).InvincibilityMultiplier;
    }

    ~InvincibilityBoost()
    {
    }

    public float InvincibilityTimerSecs
    {
        get { return m_fInvincibilityTimerSecs; }
        set { m_fInvincibilityTimerSecs = value; }
    }

    public float InvincibilityMultiplier
    {
        get { return m_fInvincibilityMultiplier; }
        set { m_fInvincibilityMultiplier = value; }
    }

    public override void BoostActivated()
    {
        base.BoostActivated();
        m_fTimeLeft = m_fInvincibilityTimerSecs;
        // Applied to the owner's own health manager, i.e. the owner takes less damage.
        MyCharacterController.HealthMgr.SetBoostDamageOn(true, m_fInvincibilityMultiplier);
        MyCharacterController.MyVFXHandler.StartBoostVFX(MyCharacterController.MyZombieConfig.MyZombie.Type, BoostStringID, new BodyPart[] { BodyPart.head }, m_fInvincibilityTimerSecs, true);
    }

    public override void Update()
    {
        base.Update();
        if (bIsActive)
        {
            // Counts down once per frame; the first frame at or below zero restores multiplier 1
            // and ends the boost.
            if (m_fTimeLeft > 0)
            {
                m_fTimeLeft -= Time.deltaTime;
            }
            else
            {
                MyCharacterController.HealthMgr.SetBoostDamageOn(false, 1.0f);
                m_fTimeLeft = 0;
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
    }

    /// <summary>
    /// The lower the owner's health, the likelier the AI uses it: health 30/100 with ProbFactor 1
    /// gives 0.7. Clamped to [0, 1].
    /// </summary>
    public override float GetProbablityForUse(LevelController _lvlController)
    {
        return Mathf.Clamp01(1 - (MyCharacterController.HealthMgr.CurrentHealth / MyCharacterController.HealthMgr.MaxHealth) * ProbFactor);
    }
}
