/*
 * League-selection tutorial phase that shows an NPC greeting once fights in the first league have
 * been unlocked up to a set point. SetThisPhase runs the handler's action and, only if the checks
 * below pass, arms the league screen's unlock-over callback with SetPhase. SetPhase loads the
 * portrait, builds the message array, plays its first entry and ends the phase when the message is
 * over.
 */
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;
public class FtueLeagueSelectionPhase3 : FtuePhaseBase {

	[SerializeField]ObjectActivationHandler 	m_handler;
	[SerializeField]UIButton 					m_storeBtn;
	[SerializeField]LeagueUnlockMsgController 	m_msgController;
	[SerializeField]MainMenuUIController 		m_uicontroller;
	[SerializeField]LeagueSelectionScreen 		m_leagueScreen;

	string[] 									m_formattedText;
	[SerializeField]int 						m_showThisPhaseAtFight = 2;

	protected override void Start () 
	{
	}

	//Update is called once per frame
	protected override void Update () 
	{
		
	}
	
	protected override void OnDisable()
	{
		
	}
	
	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	public override void SetThisPhase()
	{
		base.SetThisPhase();
		m_handler.ExecuteAction();

		// The phase is armed only while league index 1 is still locked.
		if(m_uicontroller.MenuManager.Leagues[1].IsLocked )
		{
			List<FightModeBase> fightsModes = new List<FightModeBase>();
			fightsModes	= m_uicontroller.MenuManager.GetAllFightsFromLeague(0);
			// With the default m_showThisPhaseAtFight of 2, league 0 needs at least four fights,
			// with fight 2 unlocked and fight 3 locked; otherwise no callback is set and the phase
			// stays waiting.
			if(fightsModes.Count > m_showThisPhaseAtFight + 1)
			{
				if(!fightsModes[m_showThisPhaseAtFight].IsLocked && fightsModes[m_showThisPhaseAtFight + 1].IsLocked)
				{
					m_leagueScreen.CallBackOnUnlockFightsOver = SetPhase;
				}
			}
		}

	}

	void SetPhase()
	{
		m_msgController.LoadTexture("npc3_PapaRainbow");
		SetMessageArray();
		m_msgController.CallBackOnOkClicked = null;
		m_msgController.CallBackOnMsgOver = OnMsgOver;
		m_msgController.SetAnim(ref m_formattedText[0]);

		m_handler.ExecuteAction();
	}
	void SetMessage ( int a_index)
	{
		m_msgController.SetLabel(ref m_formattedText[a_index]);

		// On the last entry the message-over callback takes over; otherwise the OK button calls
		// SetMessage again. With the one-entry array built here, index 0 is already last.
		if(a_index >= m_formattedText.Length-1)
		{
			m_msgController.CallBackOnOkClicked = null;
			m_msgController.CallBackOnMsgOver = OnMsgOver;
		}
		else 
			m_msgController.CallBackOnOkClicked = SetMessage;
		
		m_msgController.PlayLabelAnim();
			}

	void OnMsgOver()
	{
		EndPhase();
	}

	void SetMessageArray()
	{
		m_formattedText = new string[1];
		m_formattedText[0] = ScriptLocalization.Get("PAPA_HELLO");


	}

	void DisableBtn(UIButton a_button)
	{
		UIButton[] buttons = a_button.gameObject.GetComponents<UIButton>();
		
		for (int i = 0; i < buttons.Length; i++) {
			
			buttons[i].enabled = false;
			buttons[i].collider.enabled = false;
			buttons[i].enabled = true;
		}
	}
	
	void EnableBtn(UIButton a_button)
	{
		UIButton[] buttons = a_button.gameObject.GetComponents<UIButton>();
		
		for (int i = 0; i < buttons.Length; i++) {
			
			buttons[i].enabled = false;
			buttons[i].collider.enabled = true;
			buttons[i].enabled = true;
		}
	}

	public void EnableStore()
	{
	}
}
