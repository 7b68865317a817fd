/*
 * Binds the first player's health and special-power gauges to the in-fight HUD and handles taps on
 * the three special-move buttons and two boost buttons. Each OnUpdate runs SpButtonActive, which
 * enables a special button once its bar is nearly full and plays a spark along rising bars. While
 * a wait is pending, WaitForAFrame re-presses a special move until the character reaches the
 * wanted state. The constructor subscribes GetSP to the gauge manager and the finalizer removes
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GalneLin;

public class PlayerHUDManager : IngameHUD
{
	/////////////Private Variables///////////

	private HealthManager m_playerHealthManager = null;
	private GaugeManager m_playerGaugeManager;
	private RalletecInputControllerPlayer1 Player1ControlSystem = null;
	private SP_FILL m_spCurrentFillindex;
	private PlayAnimationSet m_Aimation;
	private float m_currentHealth = 1.0f;

	private float m_timer;
	/// <summary>
	/// Horizontal offset used to place the spark effect in OnCheckSpFillAmount.
	/// </summary>
	private int m_spPos = 67;

	/// <summary>
	/// Last fill amount recorded by the spark check, shared by all three bars.
	/// </summary>
	private float m_previousSpValue;
	private float MAX_TIME = 1.0f;
	/// <summary>
	/// Set at the start of each SpButtonActive pass and cleared after the first bar that is not
	/// full, so only that bar gets the spark check.
	/// </summary>
	private bool m_isCheckNextSp = false;

	public Action OnSp3Fill;
	public Action OnSpMessage;

	//////////////////////////Wait For A Frame///
	CharacterStateMonitor.eCharacterStates m_stateToLookFor;
	/// <summary>
	/// While false, OnUpdate calls WaitForAFrame every frame until the player reaches
	/// m_stateToLookFor.
	/// </summary>
	private bool m_isWaitOver = true;
	private float checkTimer = 2.0f;
	private float spFill = 0.0f;

	/////////////Constructor///////////	
	public PlayerHUDManager(LevelController _control )
	{
		// With a null controller no managers are bound.
		if ( _control != null )
		{
		 	// SetMyHUD hands this HUD to the health manager, and GetSP is added to SendSP; the
		 	// finalizer removes that handler again.
		 	m_levelController = _control;
			m_playerHealthManager = m_levelController.P1Controller.HealthMgr;
			m_playerGaugeManager = m_levelController.P1Controller.GaugeMgr;
			m_playerHealthManager.SetMyHUD( this );
			m_playerGaugeManager.SendSP += new MyDelegates.DelegateVoidPentaParam<float,float,float,bool,bool>(GetSP);
		}
	}

	/////////////Destructor ///////////
	~PlayerHUDManager()
	{
		m_levelController = null;
		m_playerHealthManager = null;
		try
		{
			UIEventListener.Get( m_sp.sp_1 ).onPress = null;
		}
		catch ( Exception )
		{
			// Engine objects may not be reachable from the finalizer thread.
		}
		if ( m_playerGaugeManager != null )
		{
			m_playerGaugeManager.SendSP -= new MyDelegates.DelegateVoidPentaParam<float,float,float,bool,bool>(GetSP);
		}
	}

	/////////////Public Functions ///////////
	public override void OnUpdate()
	{
		// Button states are refreshed before the pending special move is retried and before the
		// base HUD update runs.
		SpButtonActive();
		if(!m_isWaitOver)
		{
			WaitForAFrame();
		}
		base.OnUpdate();
	}

	public override void setCurrentHealth( float _health, bool _bGradual )
	{
		// The passed _health is replaced by current health divided by max health from the health
		// manager: 30 of 120 gives 0.25, and a negative current value gives 0.
		m_currentHealth = (m_playerHealthManager.CurrentHealth>=0) ? m_playerHealthManager.CurrentHealth/m_playerHealthManager.MaxHealth : 0;
		base.setCurrentHealth( m_currentHealth, _bGradual );
	}

	public void Reset()
	{
		base.Reset();
		SetSpCollider();
		SetBoostCollider();
		EnableBoosts();
		List<SpecialMove> _tempSPList = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.SpecialList;
		// Expects the selected zombie to have at least three special moves; each lock icon mirrors
		// its move's IsLocked flag.
		m_sp.sp_lock1.SetActive( _tempSPList[0].IsLocked );
		m_sp.sp_lock2.SetActive( _tempSPList[1].IsLocked );
		m_sp.sp_lock3.SetActive( _tempSPList[2].IsLocked );
		m_sp.m_labelName.text = I2.Loc.ScriptLocalization.Get(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Name);
	}

	//EnableBoosts
	public void EnableBoosts()
	{
		// A boost button is shown with its boost's icon only when that slot has a boost: Boost_1
		// for the normal boost and Boost_2 for the SP boost.
		BoostManager _tn = GameManager.Instance.PlayerProfile.Inventory.BoostMgr;
		if( _tn.CurrentNormalBoost != null)
		{
			Debug.Log(_tn.CurrentNormalBoost.BoostStringID);
			Debug.Log(_tn.CurrentNormalBoost.BoostIconName);
		}

		if( _tn.CurrentNormalBoost != null)
		{
			m_Boost.Boost_1.BoostButtonActive(true);
			m_Boost.Boost_1.sprite[0].spriteName = _tn.CurrentNormalBoost.BoostIconName;
		}
		else
		{
			m_Boost.Boost_1.BoostButtonActive(false);
		}

		if( _tn.CurrentSPBoost != null)
		{
			Debug.Log(_tn.CurrentSPBoost.BoostStringID);
			Debug.Log(_tn.CurrentSPBoost.BoostIconName);
		}

		if( _tn.CurrentSPBoost != null)
		{ 
			m_Boost.Boost_2.BoostButtonActive(true);
			m_Boost.Boost_2.sprite[0].spriteName = _tn.CurrentSPBoost.BoostIconName;
		}
		else
		{
			m_Boost.Boost_2.BoostButtonActive(false);
		}
	}

	public void setSpButton( SP_Button sp )
	{
		m_sp = sp;
		// Handlers are added with +=, so each call adds another OnSpecialButtonPressed
		// subscription to the three buttons.
		UIEventListener.Get( m_sp.sp_1 ).onPress += OnSpecialButtonPressed;
		UIEventListener.Get( m_sp.sp_2 ).onPress += OnSpecialButtonPressed;
		UIEventListener.Get( m_sp.sp_3 ).onPress += OnSpecialButtonPressed;

		m_IconPath = m_levelController.P1Controller.MyZombieConfig.MyZombie.IconName;
		// m_initialScale takes the main fill width for both axes, and the zombie icon is loaded
		// from a path under UI/UITextures/IngameZombieIcon.
		m_sp.m_initialScale = new Vector2(m_sp.m_mainFill.width,m_sp.m_mainFill.width);
		LoadZonbieIcon( "UI/UITextures/IngameZombieIcon/"+m_IconPath );
	}

	public void SetBoostButton( Boost_Button _boost )
	{
		m_Boost = _boost;
		UIEventListener.Get(m_Boost.Boost_1.Boost_GameObj).onClick += OnBoostButtonPressed;
		UIEventListener.Get(m_Boost.Boost_2.Boost_GameObj).onClick += OnBoostButtonPressed;
	}

	/////////////Private Functions ///////////
	private void OnSpecialButtonPressed( GameObject go , bool _isPressed )
	{
		// Presses are ignored during the player's rip-off QTE, its failure, and the win, loss and
		// intro states.
		if( m_levelController.CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE ||
		    m_levelController.CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL || 
		    m_levelController.CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_WIN_FIGHT ||
		    m_levelController.CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_LOSE_FIGHT ||
		    m_levelController.CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_INTRO )
		{
			return;
		}

		if( Player1ControlSystem == null )
		{
			// The input controller is cast once and cached; the cast throws if it is not a
			// RalletecInputControllerPlayer1.
			Player1ControlSystem = (RalletecInputControllerPlayer1)m_levelController.P1Controller.MyInputController;
		}
		
		// Inputs are reset before the press is routed by matching the GameObject name against the
		// three special buttons; all three play the same button sound.
		Player1ControlSystem.ResetAllInputs();
		if( go.name.Equals( m_sp.sp_1.name ) )
		{
			m_levelController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_sp_button");
			Player1ControlSystem.OnSpecialButton1Pressed( true );
		}
		else if( go.name.Equals( m_sp.sp_2.name ) )
		{
			m_levelController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_sp_button");
			Player1ControlSystem.OnSpecialButton2Pressed( true );
		}
		else if( go.name.Equals( m_sp.sp_3.name ) )
		{
			m_levelController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_sp_button");
			Player1ControlSystem.OnSpecialButton3Pressed( true );
		}
	}

	private void OnBoostButtonPressed(GameObject go)
	{
		BoostManager _tn = GameManager.Instance.PlayerProfile.Inventory.BoostMgr;
		// Any button whose name differs from Boost_1 is treated as Boost_2. The pressed button is
		// deactivated, and the boost, if present, is activated and reported for achievements.
		if(go.name == m_Boost.Boost_1.Boost_GameObj.name)
		{
			m_Boost.Boost_1.BoostButtonActive(false);
			if( _tn.CurrentNormalBoost != null)
			{
				_tn.CurrentNormalBoost.BoostActivated();
				//achievement check
				GameManager.Instance.AchievementMgr.CheckAchievementsForBoosts( _tn.CurrentNormalBoost.BoostStringID );
			}
		}
		else
		{
			m_Boost.Boost_2.BoostButtonActive(false);
			if( _tn.CurrentSPBoost != null)
			{
				_tn.CurrentSPBoost.BoostActivated();
				//achievement check
				GameManager.Instance.AchievementMgr.CheckAchievementsForBoosts( _tn.CurrentSPBoost.BoostStringID );
			}
		}
	}

	public void DisableBoostButtons()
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
	/// For each bar, a fill above 0.95 enables the collider once with sound, a reset animation and
	/// its icon; a lower fill disables the collider and hides the scale sprite and icon.
	/// m_spCurrentFillindex ends as the highest full bar, because later bars overwrite it.
	/// </summary>
	private void SpButtonActive()
	{
		m_spCurrentFillindex = SP_FILL.None;
		m_isCheckNextSp = true;
		if( m_sp1Collider != null )
		{
			if( IsSpBarFill( m_sp.fillSp_1 ) )
			{
				m_spCurrentFillindex = SP_FILL.SP1; 
				// During the in-game tutorial the first two buttons are not enabled here, while
				// the third still is.
				if(!GameManager.Instance.ISInGameFTUE && !m_sp1Collider.enabled)
				{
					m_levelController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_sp_active_1");
					m_sp1Collider.enabled = true;
					m_sp.m_Animation[0].OnReset();
					m_sp.m_Animation[0].ISPlayStart= true;
					if(m_sp.Icon_1!=null)
					{
						m_sp.Icon_1.SetActive(true);
					}
				}
			}
			else
			{
				m_sp1Collider.enabled = false;
				m_sp.ScaleSprite_1.gameObject.SetActive(false);
				if(m_sp.Icon_1!=null)
				{
					m_sp.Icon_1.SetActive(false);
				}
				if(m_isCheckNextSp)
				{
					OnCheckSpFillAmount(m_sp.fillSp_1,m_sp.m_SparkAnimation[0]);
				}
				m_isCheckNextSp = false;
			}
		}

		if( m_sp2Collider != null )
		{
			if( IsSpBarFill( m_sp.fillSp_2 ) )
			{
				m_spCurrentFillindex = SP_FILL.SP2; 
				if(!GameManager.Instance.ISInGameFTUE && !m_sp2Collider.enabled)
				{
					m_levelController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_sp_active_2");
					m_sp2Collider.enabled = true;
					m_sp.m_Animation[1].OnReset();
					m_sp.m_Animation[1].ISPlayStart= true;
					if(m_sp.Icon_2!=null)
					{
						m_sp.Icon_2.SetActive(true);
					}
				}
			}
			else
			{
				m_sp2Collider.enabled = false;
				m_sp.ScaleSprite_2.gameObject.SetActive(false);
				if(m_sp.Icon_2!=null)
				{
					m_sp.Icon_2.SetActive(false);
				}
				if(m_isCheckNextSp)
				{
					OnCheckSpFillAmount(m_sp.fillSp_2,m_sp.m_SparkAnimation[1]);
				}
				m_isCheckNextSp = false;
			}
		}

		if( m_sp3Collider != null )
		{
			if( IsSpBarFill( m_sp.fillSp_3 ) )
			{
				m_spCurrentFillindex = SP_FILL.SP3; 
				if( !m_sp3Collider.enabled)
				{
					m_levelController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_sp_active_3");
					m_sp3Collider.enabled = true;
					m_sp.m_Animation[2].OnReset();
					m_sp.m_Animation[2].ISPlayStart= true;
					if(m_sp.Icon_3!=null)
					{
						m_sp.Icon_3.SetActive(true);
					}
					// In the tutorial, OnSpMessage fires once when SP3 becomes active, and
					// OnSp3Fill fires on every update while SP3 stays full and its animation
					// reports finished.
					if(GameManager.Instance.ISInGameFTUE && OnSpMessage!=null)
					{
						OnSpMessage();
					}
				}

				if(GameManager.Instance.ISInGameFTUE && m_sp.m_Animation[2].ISFinish && OnSp3Fill!=null)
				{
					OnSp3Fill();
				}

			}
			else
			{
				m_sp3Collider.enabled = false;
				m_sp.ScaleSprite_3.gameObject.SetActive(false);
				if(m_sp.Icon_3!=null)
				{
					m_sp.Icon_3.SetActive(false);
				}
				if(m_isCheckNextSp)
				{
					OnCheckSpFillAmount(m_sp.fillSp_3,m_sp.m_SparkAnimation[2]);
				}
			}
		}

	}

	/// <summary>
	/// Picks the animation for the current full bar and starts it; with SP_FILL.None the previously
	/// chosen animation is restarted, or nothing happens if none was chosen. The index is then
	/// reset to None.
	/// </summary>
	private void SpAnimation()
	{
		switch (m_spCurrentFillindex) 
		{
		case SP_FILL.SP1:
		{
			m_Aimation = m_sp.m_Animation[0];
			break;
		}
		case SP_FILL.SP2:
		{
			m_Aimation = m_sp.m_Animation[1];
			break;
		}
		case SP_FILL.SP3:
		{
			m_Aimation = m_sp.m_Animation[2];
			break;
		}
		default:
			break;
		}

		if( m_Aimation != null)
		{
			m_Aimation.ISPlayStart = true;
		}

		m_spCurrentFillindex = SP_FILL.None;
	}

	/// <summary>
	/// Snaps a fill above 0.95 to 1.0 so the bar looks full: 0.96 becomes 1.0 and returns true,
	/// while exactly 0.95 stays as it is and returns false.
	/// </summary>
	private bool IsSpBarFill(UISprite _sp)
	{
		if(_sp.fillAmount>0.95f)
		{
			_sp.fillAmount =1.0f;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Plays the spark only when the fill has risen more than 0.03 above the last recorded value,
	/// restarting it if it has finished or not started. It is placed at m_spPos minus width times
	/// fill plus (5 minus 10 times fill): width 100 and fill 0.5 give 67 - 50 + 0 = 17. A falling
	/// fill only lowers the baseline, so the next rise is measured from there.
	/// </summary>
	private void OnCheckSpFillAmount(UISprite _sp , PlayAnimationSet _amin)
	{ 
		if(_sp.fillAmount-m_previousSpValue >0.03)
		{
			if(_amin.ISAnimationFinish(0) || !_amin.ISPlayStart)
			{
				_amin.ISPlayStart = true;
				_amin.playForward(0,true);
			}
			float tempPos = m_spPos-_sp.width*_sp.fillAmount+(5f-_sp.fillAmount*10f);
			_amin.transform.localPosition = new Vector3(tempPos,0,0);
			m_previousSpValue = _sp.fillAmount;
		}
		else if(m_previousSpValue>_sp.fillAmount)
		{
			m_previousSpValue = _sp.fillAmount;
		}
	}

	/// <summary>
	/// Counts down Time.deltaTime from 2 s; once below zero it resets to 2, adds 0.2 to spFill and
	/// returns true, so it reports true about once every 2 seconds.
	/// </summary>
	private bool TimeFlag()
	{
		checkTimer-=Time.deltaTime;
		if(checkTimer<0)
		{
			checkTimer = 2;
			spFill+=0.2f;
			return true;
		}
		return false;
	}

	//WaitForAFrame
	private void WaitForAFrame()
	{
		// On each frame the player is not yet in m_stateToLookFor, the matching special button is
		// pressed again, and other target states press nothing; once the state is reached the wait
		// ends.
		if(m_levelController.P1Controller.MyStateMonitor.CurrState!=m_stateToLookFor)
		{
			switch(m_stateToLookFor)
			{
				case CharacterStateMonitor.eCharacterStates.SPMOVE1:
				{
					Player1ControlSystem.OnSpecialButton1Pressed( true );
					break;
				}
				case CharacterStateMonitor.eCharacterStates.SPMOVE2:
				{
					Player1ControlSystem.OnSpecialButton2Pressed( true );
					break;
				}
				case CharacterStateMonitor.eCharacterStates.SPMOVE3:
				{
					Player1ControlSystem.OnSpecialButton3Pressed( true );
					break;
				}															
			}
		}
		else
		{
			m_isWaitOver = true;
		}
	}
}
