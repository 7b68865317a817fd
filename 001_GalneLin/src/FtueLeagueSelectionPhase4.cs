/*
 * Prefight-area tutorial phase whose only check is in SetThisPhase: it ends at once when the
 * fourth fight of the first game mode cannot be unlocked, and otherwise stays current.
 */
using UnityEngine;
using System.Collections.Generic;
public class FtueLeagueSelectionPhase4 : FtuePhaseBase {

	[SerializeField]ObjectActivationHandler m_handler;
	[SerializeField]UIButton 				m_storeBtn;
	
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
	
	public override void OnLeave()
	{
		base.OnLeave();
		
	}
	public override void SetThisPhase()
	{
		base.SetThisPhase();
		// Reads mode 0's fights straight from the game manager rather than from a serialized
		// reference.
		List<FightModeBase> fights = GalneLin.GameManager.Instance.CurrentGameModeManager.ModeList[0].AllFights;
		
		// fights[3] is the fourth fight, so ModeList[0] must hold at least four fights.
		if(!fights[3].CanBeUnLocked)
		{
			EndPhase();
		}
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
