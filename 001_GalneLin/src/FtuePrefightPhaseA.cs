/*
 * Prefight tutorial phase that points the player at the fight button. SetThisPhase runs the
 * handler's action, keeps the call to action off and waits for the prefight transition animation.
 * When that animation is done, the call to action is shown, the store button is disabled and
 * entering the fight is hooked to end the phase. EndPhase undoes each of those steps before
 * invoking the end callback.
 */
using UnityEngine;

public class FtuePrefightPhaseA : FtuePhaseBase {

	[SerializeField]ObjectActivationHandler m_handler;
	[SerializeField]CallToAction 			m_ctaFight;
	[SerializeField]PreFightScreenTransitionController m_transitionController;
	[SerializeField]MainMenuUIController 	m_uiController;
	public UIButton 						m_storBtn;

	protected override void Start () 
	{

	}

	//Update is called once per frame
	protected override void Update () 
	{
		
	}

	protected override void OnDisable()
	{
		if(m_transitionController != null)
			m_transitionController.Anim.CallBackOnDone -= OnTransitionAnimOver;
	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void EndPhase()
	{
		m_ctaFight.StartCallToAction = false;
		m_ctaFight.gameObject.SetActive(false);
		EnableBtn(m_storBtn);
		// Clearing the hook stops a later move into the game from ending the phase again.
		m_uiController.MenuManager.MovingToIngame = null;
		Debug.Log(m_onEnd);
		base.EndPhase();
	}

	public override void SetThisPhase()
	{
		base.SetThisPhase();
		m_handler.ExecuteAction();
		m_ctaFight.StartCallToAction = false;
		m_transitionController.Anim.CallBackOnDone += OnTransitionAnimOver;
	}

	public override void OnLeave ()
	{
		base.OnLeave ();
		// OnLeave switches every object in the handler's list back on.
		if(m_handler.m_myObjects!=null)
		for(int i=0;i<m_handler.m_myObjects.Length;i++)
		{
			m_handler.m_myObjects[i].m_object.SetActive(true);	
		}
	}

	public void EndThisPhase()
	{
		EndPhase();
	}

	void OnTransitionAnimOver()
	{
		m_ctaFight.StartCallToAction = true;
		DisableBtn (m_storBtn);
		m_ctaFight.gameObject.SetActive(true);
		// Entering the fight ends the phase.
		m_uiController.MenuManager.MovingToIngame = EndThisPhase;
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
		Debug.Log("Enable Btn..");
		UIButton[] buttons = a_button.gameObject.GetComponents<UIButton>();
		
		for (int i = 0; i < buttons.Length; i++) {
			
			buttons[i].enabled = false;
			buttons[i].collider.enabled = true;
			buttons[i].enabled = true;
		}
	}
}
