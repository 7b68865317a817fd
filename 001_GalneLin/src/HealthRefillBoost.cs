using UnityEngine;
using Custom.UFE;

/// <summary>
/// The health refill boost: once activated it gives its owner back HealthRefillPercent percent of
/// the maximum health, spread over HealthRefillTimer seconds (at once when that is 0), and is then
/// over.
/// </summary>
[System.Serializable]
public class HealthRefillBoost : BoostBase
{
    float m_fHealthRefillPercent;
    float m_fHealthRefillTimer;
    /// <summary>
    /// Seconds of the refill still to run while the boost is active.
    /// </summary>
    float m_fRefillTimeLeft;

    public HealthRefillBoost(string a_strBoostID)
        : base(a_strBoostID)
    {
    }

    /// <summary>
    /// Copy constructor; _boostBase must actually be a HealthRefillBoost or the casts throw.
    /// </summary>
    public HealthRefillBoost(BoostBase _boostBase)
        : base(_boostBase)
    {
        this.HealthRefillPercent = ((HealthRefillBoost)_boostBase).HealthRefillPercent;
        this.HealthRefillTimer = ((HealthRefillBoost)_boostBase).HealthRefillTimer;
    }

    ~HealthRefillBoost()
    {
    }

    public float HealthRefillPercent
    {
        get { return m_fHealthRefillPercent; }
        set { m_fHealthRefillPercent = value; }
    }

    public float HealthRefillTimer
    {
        get { return m_fHealthRefillTimer; }
        set { m_fHealthRefillTimer = value; }
    }

    public override void BoostActivated()
    {
        base.BoostActivated();
        m_fRefillTimeLeft = m_fHealthRefillTimer;
        MyCharacterController.MyVFXHandler.StartBoostVFX(MyCharacterController.MyZombieConfig.MyZombie.Type, BoostStringID, new BodyPart[] { BodyPart.head }, m_fHealthRefillTimer, true);
        if (m_fRefillTimeLeft <= 0)
        {
            MyCharacterController.HealthMgr.GainHealth(MyCharacterController.HealthMgr.MaxHealth * m_fHealthRefillPercent / 100.0f);
            EndBoost();
        }
    }

    public override void Update()
    {
        base.Update();
        if (bIsActive)
        {
            // Each frame gives back its share: 30 percent of 1000 health over 3 seconds is 100
            // health per second.
            float l_step = Mathf.Min(Time.deltaTime, m_fRefillTimeLeft);
            MyCharacterController.HealthMgr.GainHealth(MyCharacterController.HealthMgr.MaxHealth * m_fHealthRefillPercent / 100.0f * l_step / m_fHealthRefillTimer);
            m_fRefillTimeLeft -= l_step;
            if (m_fRefillTimeLeft <= 0)
            {
                EndBoost();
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
