/*
 * League-selection tutorial phase with two states. SetThisPhase runs the handler's action and, in
 * the Msg state, waits for the league screen's fight-selected callback. Selecting the fight with
 * Index 1 shows the localized FIGHT1_POPUP message after 0.3 seconds. When that message is over
 * the state advances to CTA, which starts the call to action on an open fight-selection popup and
 * ends the phase.
 */
using UnityEngine;
using RG.POPUP;
public class FtueLeagueSelectionPhase2 : FtuePhaseBase {

	[SerializeField]ObjectActivationHandler m_handler;
	[SerializeField]UIButton 				m_storeBtn;
	[SerializeField]LeagueUnlockMsgController 	m_msgController;
	[SerializeField]LeagueSelectionScreen 			m_leagueSelection;
	[SerializeField]PopUpManager 				m_popupManager;
	enum Phase2States
	{
		Msg = 0,
		CTA = 1,
	}

	Phase2States 					m_currentState;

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
		m_currentState = Phase2States.Msg;
		SetState();
	}

	void FightSelected(FightModeBase a_fightBase)
	{
		m_handler.ExecuteAction();
		if(a_fightBase.Index == 1)
		{
			Invoke("SetMessage",0.3f);
		}
		// Cleared after any selection, so only the first choice is handled; the message follows
		// only if that fight's Index is 1.
		m_leagueSelection.CallBackOnFightSelected = null;
	}

	void SetState()
	{
		switch (m_currentState) {
			case Phase2States.Msg:
			 	m_leagueSelection.CallBackOnFightSelected = FightSelected;
				break;
			case Phase2States.CTA:
			if(m_popupManager.IsPopUpActive)
			{
				PopUp currentPopup = m_popupManager.CurrentPopup;
				FightSelectionPopup fightselection = currentPopup.GetComponent<FightSelectionPopup>();
				if(fightselection != null)
				{
					fightselection.StartCTA(true);
				}
			}
			// Runs whether or not a fight-selection popup was open.
			EndPhase();
				break;
			default:
				break;
		}
	}

	void SetMessage ()
	{
		string l_string = I2.Loc.ScriptLocalization.Get("FIGHT1_POPUP");
		m_msgController.SetAnim (ref l_string);
		// With the OK callback cleared, only the message-over callback moves the phase on.
		m_msgController.CallBackOnOkClicked = null;
		m_msgController.CallBackOnMsgOver = OnMsgOver;
	}

	void OnMsgOver()
	{
		// Msg is 0, so the increment makes it CTA (1).
		m_currentState++;
		SetState();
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
