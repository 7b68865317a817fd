/*
 * Drives the opponent (player two) side of the in-fight HUD. The constructor binds to P2's health
 * and gauge managers, registers itself as the health manager's HUD and subscribes GetSP to SendSP.
 * setSpButton and SetBoostButton must then be called with the UI widgets, since later calls read
 * m_sp and m_Boost. Each OnUpdate refreshes the special-move icons from their fill sprites before
 * the base update runs.
 */
using System;
using Custom.UFE;
using UnityEngine;
using GalneLin;

/// <summary>
/// Ai hud manager.
/// For opponent player
/// </summary>
public class AIHudManager : GalneLin.IngameHUD {

	HealthManager 		m_oppHealthManager;
	GaugeManager 		m_oppGaugeManager;

	
	/// <summary>
	/// With a null controller nothing is bound, and every later method that reads the managers or
	/// m_levelController will fail.
	/// </summary>
	public AIHudManager(LevelController _control){
		if(_control != null){
			m_levelController = _control;
			m_oppHealthManager = m_levelController.P2Controller.HealthMgr;
            m_oppGaugeManager = m_levelController.P2Controller.GaugeMgr;
            m_oppHealthManager.SetMyHUD(this);
            m_oppGaugeManager.SendSP += GetSP;
        }  
	}

    /// <summary>
    /// Unsubscribing GetSP stops the gauge manager from holding and calling back into this HUD; the
    /// catch absorbs the error when setSpButton was never called and m_sp is unset.
    /// </summary>
    ~AIHudManager()
    {
        m_levelController = null;
        m_oppHealthManager = null;
        if (m_oppGaugeManager != null)
            m_oppGaugeManager.SendSP -= GetSP;
        try
        {
            UIEventListener.Get(m_sp.sp_1).onPress = null;
        }
        catch (Exception) { }
    }

    private float m_currentHealth = 1f;

    public override void OnUpdate()
    {
        SpButtonActive();
        base.OnUpdate();
    }

    /// <summary>
    /// The passed health value is ignored: the ratio is recomputed from P2's health manager, with
    /// negative health treated as 0, e.g. 30 of 120 gives 0.25.
    /// </summary>
    public override void setCurrentHealth(float _health, bool _bGradual)
    {
        m_currentHealth = (float)(m_oppHealthManager.CurrentHealth >= 0 ?
        (float)m_oppHealthManager.CurrentHealth / (float)m_oppHealthManager.MaxHealth : 0); 

        base.setCurrentHealth(m_currentHealth, _bGradual);
    }

    public void setSpButton(SP_Button sp)
	{
		m_sp = sp;
		UIEventListener.Get(m_sp.sp_1).onPress += OnSpecialButtonPressed; 
		UIEventListener.Get(m_sp.sp_2).onPress += OnSpecialButtonPressed; 
		UIEventListener.Get(m_sp.sp_3).onPress += OnSpecialButtonPressed; 
		// These TweenScale lookups gate SpButtonActive; a button without one never has its icon
		// toggled.
		sp1_scale = m_sp.sp_1.GetComponentInChildren<TweenScale>();
		sp2_scale = m_sp.sp_2.GetComponentInChildren<TweenScale>();
		sp3_scale = m_sp.sp_3.GetComponentInChildren<TweenScale>();
		m_IconPath = m_levelController.P2Controller.MyZombieConfig.MyZombie.IconName;
		// Both components take the fill width.
		m_sp.m_initialScale = new Vector2( m_sp.m_mainFill.width, m_sp.m_mainFill.width );
		LoadZonbieIcon("UI/UITextures/IngameZombieIcon/"+m_IconPath);
	}

    public void SetBoostButton(Boost_Button _boost)
    {
        m_Boost = _boost;
        GameManager gm = GameManager.Instance;
        string normalKey = gm.CurrentFightMode.OppZombieConfigDefinition.BoostNormal;
        string specialKey = gm.CurrentFightMode.OppZombieConfigDefinition.BoostSpecial;
        // The literal "NULL" marks an empty boost slot, whose icon is hidden rather than looked
        // up.
        if (normalKey != "NULL")
        {
            m_Boost.Boost_1.sprite[0].gameObject.SetActive(true);
            m_Boost.Boost_1.sprite[0].spriteName = gm.WareHouse.BoostMgr.GetBoostByStringID(normalKey).BoostIconName;
        } else {
            m_Boost.Boost_1.sprite[0].gameObject.SetActive(false);
        }
        if (specialKey != "NULL")
        {
            m_Boost.Boost_2.sprite[0].gameObject.SetActive(true);
            m_Boost.Boost_2.sprite[0].spriteName = gm.WareHouse.BoostMgr.GetBoostByStringID(specialKey).BoostIconName;
        } else {
            m_Boost.Boost_2.sprite[0].gameObject.SetActive(false);
        }
        
        SetBoostCollider();
    }

    public void DisableAIBoostButtons()
    {
        m_Boost.Boost_1.SetDisable(true);
        m_Boost.Boost_2.SetDisable(true);
    }
    public void EnableBoostButtons()
    {
        m_Boost.Boost_1.SetDisable(false);
        m_Boost.Boost_2.SetDisable(false);
    }

	/// <summary>
	/// Requires setSpButton and SetBoostButton first, and at least three special moves on the
	/// opponent's zombie, because indexes 0 to 2 are read directly.
	/// </summary>
	public void Reset()
	{	
		base.Reset();
		SetSpCollider();
        m_Boost.Boost_1.SetDisable(true);
        m_Boost.Boost_2.SetDisable(true);
        System.Collections.Generic.List<SpecialMove> _ListSpecialMove = GameManager.Instance.CurrentFightMode.OppZombieConfig.MyZombie.SpecialList;
		m_sp.sp_lock1.SetActive( _ListSpecialMove[0].IsLocked);
		m_sp.sp_lock2.SetActive( _ListSpecialMove[1].IsLocked);
		m_sp.sp_lock3.SetActive( _ListSpecialMove[2].IsLocked);	
		m_sp.m_labelName.text = I2.Loc.ScriptLocalization.Get(GameManager.Instance.CurrentFightMode.OppZombieConfig.MyZombie.Name);
	}

    public void OnBoostActivated(BoostBase _activatedBoost)
    {
        BoostManager _boostMgr = GameManager.Instance.WareHouse.BoostMgr;
        // The normal and SP checks are independent, so a boost whose ID matches both greys out
        // both buttons.
        if (_boostMgr.CurrentNormalBoost != null &&
            _activatedBoost.BoostStringID == _boostMgr.CurrentNormalBoost.BoostStringID)
        {
            Debug.Log("AI boost activated "+ _activatedBoost.BoostStringID);
            m_Boost.Boost_1.BoostButtonActive(false);
        }
        if (_boostMgr.CurrentSPBoost != null &&
            _activatedBoost.BoostStringID == _boostMgr.CurrentSPBoost.BoostStringID)
        {
            m_Boost.Boost_2.BoostButtonActive(false);
        }
    }

    TweenScale sp1_scale;
	TweenScale sp2_scale;
	TweenScale sp3_scale;

	void OnSpecialButtonPressed(GameObject go, bool isPressed)
	{
		if (isPressed)
		{
			if(go.name.Equals(m_sp.sp_1.name)){
				Debug.Log("click sp Button 1111111111111");
			}else if(go.name.Equals(m_sp.sp_2.name)){
				Debug.Log("click sp Button  2222222222222 " + go.name);
			}else if(go.name.Equals(m_sp.sp_3.name)){
				Debug.Log("click sp Button 3333333333333  " + go.name);
			}
		}
	}
	/// <summary>
	/// Runs every frame from OnUpdate; each icon shows only while its fill sprite counts as full.
	/// </summary>
	void SpButtonActive () { 
		if (sp1_scale != null) { 
			if(IsSpBarFill( m_sp.fillSp_1 )){
				if(m_sp.Icon_1 != null){
					m_sp.Icon_1.SetActive(true);
				}
			}else{ if(m_sp.Icon_1 != null){
					m_sp.Icon_1.SetActive(false);
				}
			} 
		} 
		if (sp2_scale != null) { 
			if(IsSpBarFill( m_sp.fillSp_2 )){
				if(m_sp.Icon_2 != null){
					m_sp.Icon_2.SetActive(true);}
			}else{ 
				if(m_sp.Icon_2 != null){ m_sp.Icon_2.SetActive(false);
				}
			}
		}
		if (sp3_scale != null) { 
			if(IsSpBarFill( m_sp.fillSp_3 )){
				if(m_sp.Icon_3 != null){
					m_sp.Icon_3.SetActive(true);
				}
			}else{
				if(m_sp.Icon_3 != null){ m_sp.Icon_3.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Let player know SP AVAILABLE
	/// </summary>
	/// <returns><c>true</c>, if sp bar fill was ised, <c>false</c> otherwise.</returns>
	/// <param name="_sp">_sp.</param>
	private bool IsSpBarFill(UISprite _sp){
		// Fills above 0.99 snap to exactly 1 with full alpha, e.g. 0.995 returns true, while 0.99
		// returns false and dims the sprite to half alpha.
		if (_sp.fillAmount > .99f) {
			_sp.fillAmount = 1f; _sp.alpha = 1f; 
			return true;
		} 
		
		_sp.alpha = .5f;
		return false;
	} 
}
