using UnityEngine;
using Custom.UFE;

/// <summary>
/// The organ donor boost: for OrganDonarDurationSecs seconds every bit of health the opponent
/// loses is given to the boost's owner (up to its maximum health), then the boost is over.
/// </summary>
[System.Serializable]
public class OrganDonarBoost : BoostBase
{
    float m_fOrganDonarDurationSecs;
    /// <summary>
    /// Seconds still to run while the boost is active.
    /// </summary>
    float m_fTimeLeft;
    /// <summary>
    /// The opponent's event manager the boost listens to while active.
    /// </summary>
    InGameEventManager m_oppEventMgr;

    public OrganDonarBoost(string a_strBoostID)
        : base(a_strBoostID)
    {
    }

    /// <summary>
    /// Copy constructor; _boostBase must actually be an OrganDonarBoost or the cast throws.
    /// </summary>
    public OrganDonarBoost(BoostBase _boostBase)
        : base(_boostBase)
    {
        this.OrganDonarDurationSecs = ((OrganDonarBoost)_boostBase).OrganDonarDurationSecs;
    }

    ~OrganDonarBoost()
    {
    }

    public float OrganDonarDurationSecs
    {
        get { return m_fOrganDonarDurationSecs; }
        set { m_fOrganDonarDurationSecs = value; }
    }

    public override void BoostActivated()
    {
        base.BoostActivated();
        m_fTimeLeft = m_fOrganDonarDurationSecs;
        m_oppEventMgr = OppCharacterController.MyBoostMgr.InGameEventMgr;
        m_oppEventMgr.m_MyHealthDepleted += OnOpponentHealthDepleted;
        MyCharacterController.MyVFXHandler.StartBoostVFX(MyCharacterController.MyZombieConfig.MyZombie.Type, BoostStringID, new BodyPart[] { BodyPart.head }, m_fOrganDonarDurationSecs, true);
    }

    public override void Update()
    {
        base.Update();
        if (bIsActive)
        {
            // Counts down once per frame; the first frame at or below zero stops the transfer and
            // ends the boost.
            if (m_fTimeLeft > 0)
            {
                m_fTimeLeft -= Time.deltaTime;
            }
            else
            {
                m_oppEventMgr.m_MyHealthDepleted -= OnOpponentHealthDepleted;
                m_oppEventMgr = null;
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

    private void OnOpponentHealthDepleted(float a_depletion)
    {
        MyCharacterController.HealthMgr.GainHealth(a_depletion);
    }
}
