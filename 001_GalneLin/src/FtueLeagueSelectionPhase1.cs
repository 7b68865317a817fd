/*
 * League-selection tutorial phase tied to the league unlock animation. SetThisPhase runs the
 * handler's action and registers OnStarAnim as the animation controller's star callback. The first
 * callback shows the changed-star texture and re-points the callback to StopScaleAnim, and the
 * second ends the phase, hides the star and clears the callback. Start hides the star beforehand.
 */
using UnityEngine;

public class FtueLeagueSelectionPhase1 : FtuePhaseBase {

	[SerializeField] ObjectActivationHandler m_handler = null;
	[SerializeField] UIButton m_storeBtn;
	[SerializeField]UITexture 					m_changedStar = null;
	[SerializeField]LeagueUnlockAnimController 	m_leagueUnlockanimController;
	// Use this for initialization
	protected override void Start () 
	{
		m_changedStar.gameObject.SetActive(false);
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
		m_leagueUnlockanimController.CallBackToFtueStarAnim = OnStarAnim;
	}
	
	protected override void EndPhase()
	{
		base.EndPhase();
	}

	void EmptyStars()
	{
		EndPhase();
	}

	void OnStarAnim()
	{
		// Swapping the callback here makes the controller's next star callback finish the phase
		// instead of showing the star again.
		m_leagueUnlockanimController.CallBackToFtueStarAnim = StopScaleAnim;
		m_changedStar.gameObject.SetActive(true);
	}

	void StopScaleAnim()
	{
		EmptyStars();
		m_changedStar.gameObject.SetActive(false);
		// Cleared so further star callbacks do nothing.
		m_leagueUnlockanimController.CallBackToFtueStarAnim = null;
	}

	bool IsToFinishThisPhase()
	{
		return true;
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
