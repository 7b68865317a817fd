/*
 * A boost that turns on a damage multiplier in the opponent's health manager for DamageTimerSecs
 * seconds. Update counts the timer down, then switches the effect off and unequips the boost.
 * GetProbablityForUse scores its use from player 1's health ratio.
 */
using UnityEngine;
using Custom.UFE;

[System.Serializable]
public class DoubleDamageBoost : BoostBase
{
    float m_fDamageTimerSecs;
    float m_fDamageMultiplier = 2.0f;

    public DoubleDamageBoost(string a_strBoostID)
        : base(a_strBoostID)
    {
    }

    /// <summary>
    /// The argument must be a DoubleDamageBoost; any other BoostBase subtype makes the casts throw.
    /// </summary>
    public DoubleDamageBoost(BoostBase _boostBase)
        : base(_boostBase)
    {
        this.DamageTimerSecs = ((DoubleDamageBoost)_boostBase).DamageTimerSecs;
        this.DamageMultiplier = ((DoubleDamageBoost)_boostBase).DamageMultiplier;
    }

    public float DamageTimerSecs
    {
        get
        {
            return m_fDamageTimerSecs;
        }
        set
        {
            m_fDamageTimerSecs = value;
        }
    }

    public float DamageMultiplier
    {
        get
        {
            return m_fDamageMultiplier;
        }
        set
        {
            m_fDamageMultiplier = value;
        }
    }

    ~DoubleDamageBoost()
    {
    }

    public override void CheckBoostParams()
    {
        base.CheckBoostParams();
    }
    public override void BoostActivated()
    {
        base.BoostActivated();
        OppCharacterController.HealthMgr.SetBoostDamageOn(true,m_fDamageMultiplier);
		MyCharacterController.MyVFXHandler.StartBoostVFX( MyCharacterController.MyZombieConfig.MyZombie.Type,"DOUBLE_DAMAGE",new BodyPart[]{BodyPart.head },DamageTimerSecs,true);
    }

    public override void Update()
    {
        base.Update();
        // On its last tick the timer can drop below zero, and the effect ends on the next frame:
        // 0.01 left minus a 0.016 frame gives -0.006, and then the else branch runs.
        if (bIsActive)
        {
            if (m_fDamageTimerSecs > 0)
            {
                m_fDamageTimerSecs -= Time.deltaTime;
            }
            else
            {
                OppCharacterController.HealthMgr.SetBoostDamageOn(false, 1.0f);
                m_fDamageTimerSecs = 0;
                bIsActive = false;
                // Player1 and Player2 use different unequip calls; for any other player type the
                // boost is deactivated but not unequipped.
                switch(MyCharacterController.MyPlayerType)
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

    public override float GetProbablityForUse(LevelController _lvlController)
    {
        float fProbabilityOut = 0;

        // Multiplication binds first. Health 30 of 100 with ProbFactor 1 gives 0.7, while health
        // 80 with ProbFactor 2 gives -0.6, which is clamped to 0 below.
        fProbabilityOut = 1 - (_lvlController.P1Controller.HealthMgr.CurrentHealth / _lvlController.P1Controller.HealthMgr.MaxHealth) * ProbFactor;

        if (fProbabilityOut > 1.0f)
        {
            return 1.0f;
        }
        else if (fProbabilityOut < 0.0f)
        {
            return 0.0f;
        }
        return fProbabilityOut;
    }
}
