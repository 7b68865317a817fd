/*
 * Drives one prefight tutorial step. When the step is set, it runs the boost and equipment
 * activation handlers. In the fight keyed "fight_2" it then waits for the screen transition
 * animation, plays the unlock animation, saves a flag and shows a localized unlock message; the
 * phase ends when that message finishes. In any other fight the store button's collider is turned
 * off and nothing here ends the phase. OnLeave reactivates every object the two handlers list and
 * hides the armor and weapon prompts.
 */
using UnityEngine;

public class FtuePrefightPhaseB : FtuePhaseBase {

	#region DECLARATION
	//To play unlock event
	[SerializeField]
	private ObjectActivationHandler m_boostHandler;

	//To play unlock event
	[SerializeField]
	private ObjectActivationHandler m_equipmentIconHandler;

	//To play unlock event
	[SerializeField]
	private AnimationsCustom m_unlockEvent;

	//transition Controller
	[SerializeField]
	private PreFightScreenTransitionController m_transitionController;
	
	//CTA for armor/weapon icon
	[SerializeField]
	private CallToAction m_ctaArmorIcon;
	
	//CTA for armor/weapon icon
	[SerializeField]
	private CallToAction m_ctaWeaponIcon;
	
	//For fight btn and popup controller handlers
	[SerializeField]
	private CallToAction m_fightCTA;
	[SerializeField]
	private UIButton m_fightBtn;
	[SerializeField]
	private UIButton m_storeBtn;
	
	//For popup msg
	[SerializeField]
	private LeagueUnlockMsgController m_msgController;

	[SerializeField]
	private MainMenuUIController m_uiController;

	[SerializeField]
	private PrefightScreenController m_prefightScreenController;
	#endregion

	protected override void Start()
	{ }

	protected override void Update()
	{ }
	
	/// <summary>
	/// Removes the transition subscription added in SetThisPhase, so a disabled phase no longer
	/// reacts when the animation ends; the null check skips this when no controller is assigned.
	/// </summary>
	protected override void OnDisable()
	{
		if(m_transitionController != null)
		{	m_transitionController.Anim.CallBackOnDone -= OnTransitionAnimOver;	}
	}

	#region PUBLIC_METHODS
	/// <summary>
	/// Keeps the end callback in m_onEnd, replacing any earlier one.
	/// </summary>
	public override void RegisterDel (MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void EndPhase()
	{
		base.EndPhase();
	}
	
	/// <summary>
	/// DELAL WITH EXTERNAL CONDITION
	/// </summary>
	public override void SetThisPhase(){
		base.SetThisPhase();
		m_boostHandler.ExecuteAction();
		m_equipmentIconHandler.ExecuteAction();
		// The armor and weapon prompts are held off here and only started in OnUnlockEventOver,
		// after the unlock animation. Each call to SetThisPhase adds another transition
		// subscription.
		if(GalneLin.GameManager.Instance.CurrentFightMode.Key == "fight_2")
		{
			m_ctaArmorIcon.StartCallToAction = false;
			m_ctaWeaponIcon.StartCallToAction = false;
			//To play unlock event
			m_transitionController.Anim.CallBackOnDone += OnTransitionAnimOver;
			EnableBtn(m_storeBtn);
		}
		else
		{
			DisableBtn(m_storeBtn);
		}
	}
	#endregion

	#region PRIVATE_METHODS
	/// <summary>
	/// Raises the transition anim over event.
	/// </summary>
	private void OnTransitionAnimOver()
	{
		m_ctaArmorIcon.gameObject.SetActive(true);
		m_ctaWeaponIcon.gameObject.SetActive(true);
		m_unlockEvent.gameObject.SetActive(true);
		// Assigned, not added, so this replaces any earlier done callback on the unlock animation.
		m_unlockEvent.CallBackOnDone = OnUnlockEventOver;
		//To play unlock event
		m_unlockEvent.Reset();
		m_equipmentIconHandler.OnObjState(true);
		m_unlockEvent.SetAnimationVisibility();
		m_unlockEvent.PlayAnimation();
	}
	
	/// <summary>
	/// Raises the unlock event over event.
	/// </summary>
	private void OnUnlockEventOver()
	{
		// Saves that the armor and weapon unlock has been shown before the message appears;
		// MsgOver then ends the phase when the message finishes.
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetArmorWeaponPre = true;
		string msg = I2.Loc.ScriptLocalization.Get("W&A_UNLOCKED");
		m_msgController.SetAnim(ref msg);
		m_msgController.CallBackOnOkClicked = null;
		m_msgController.CallBackOnMsgOver = MsgOver;
		m_ctaArmorIcon.StartCallToAction = true;
		m_ctaWeaponIcon.StartCallToAction = true;
	}

	private void MsgOver(){
		EndPhase ();
	}

	/// <summary>
	/// Undoes the handlers' work by setting every listed object active again. A null object list is
	/// skipped, but a null handler would throw.
	/// </summary>
	public override void OnLeave()
	{
		//To reset boost
		if (m_boostHandler.m_myObjects != null)
		{
			for (int i = 0; i < m_boostHandler.m_myObjects.Length; i++)
			{
				m_boostHandler.m_myObjects[i].m_object.SetActive(true);
			}
		}
		//To reset equipment
		if (m_equipmentIconHandler.m_myObjects != null)
		{
			for (int i = 0; i < m_equipmentIconHandler.m_myObjects.Length; i++)
			{
				m_equipmentIconHandler.m_myObjects[i].m_object.SetActive(true);
			}
		}
		m_ctaArmorIcon.gameObject.SetActive(false);
		m_ctaWeaponIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// Disables the button.
	/// </summary>
	/// <param name="a_btn">A_btn.</param>
	private void DisableBtn(UIButton a_btn){	
		// Turns off the button's BoxCollider so it no longer takes touches. The GameObject is
		// switched off and on around the change, which runs its OnDisable and OnEnable handlers.
		// Inactive buttons and buttons without a BoxCollider are left as they are.
		if(a_btn.gameObject.activeSelf){
			BoxCollider boxCollider = a_btn.GetComponent<BoxCollider>();
			if(boxCollider != null){
				a_btn.gameObject.SetActive(false);
				boxCollider.enabled = false;
				a_btn.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Mirror of DisableBtn that turns the BoxCollider back on under the same conditions.
	/// </summary>
	private void EnableBtn(UIButton a_btn){		
		if(a_btn.gameObject.activeSelf){
			BoxCollider boxCollider = a_btn.GetComponent<BoxCollider>();
			if(boxCollider != null){
				a_btn.gameObject.SetActive(false);
				boxCollider.enabled = true;
				a_btn.gameObject.SetActive(true);
			}
		}
	}
	#endregion
}
