/*
 * Slides the player and the opponent into place when the pre-fight screen opens, and reports back
 * when the animation ends. The state controller must be assigned before InitialiseTransition,
 * because that method reads the character end positions from it and wires its
 * OnScreenTransitionDone to the custom animation's done callback.
 */
using UnityEngine;

public class PreFightScreenTransitionController : MonoBehaviour 
{
	#region PROPERTIES
	[SerializeField] private TweenPosition m_playerTween;
	[SerializeField] private TweenPosition m_opponentTween;

	[SerializeField] private Vector3 m_animStartPos;
	[SerializeField] private Vector3 m_animOppStartPos;

	[SerializeField] private AnimationsCustom m_customAnim;

	private Player3DController m_player3dController;
	public int m_playerIndex;
	public int m_opponentIndex;
	private PreFightUIManager m_uiManager;
	private PrefightScreenController m_prefightScreenController;
	private PreFightStateController m_stateController;

	public PrefightScreenController PrefightScreenController
	{
		get{ return m_prefightScreenController;}
		set{ m_prefightScreenController = value;}
	}

	public PreFightStateController PrefightStateController
	{
		set{ m_stateController = value;}
	}

	public AnimationsCustom Anim
	{
		get{return m_customAnim;}
	}

	#endregion

	#region PRIVATE_METHODS

	private void OnEnable()
	{

	}

	private void OnDestroy()
	{
		m_customAnim.CallBackOnDone = null;
	}

	private void OnDisable()
	{
		if(m_customAnim != null && m_stateController != null)
			{
				m_customAnim.CallBackOnDone -= m_stateController.OnEnterAnimationEnd;
			}

	}

	#endregion

	#region PUBLIC_METHODS

	/// <summary>
	/// Each tween is rewound, then given its start from the serialized field and its end from the
	/// state controller's current position for that character; a missing tween is skipped.
	/// </summary>
	public void InitialiseTransition(PreFightUIManager a_manager)
	{
		TweenPosition tween = m_playerTween;

		m_uiManager = a_manager;
		if (tween != null) 
		{
			tween.ResetToBeginning ();
			tween.from = m_animStartPos;
			tween.to = m_stateController.PlayerPosition;
		}

		if (m_opponentTween != null) 
		{
			m_opponentTween.ResetToBeginning ();
			m_opponentTween.from = m_animOppStartPos;
			m_opponentTween.to =m_stateController.OpponentPosition;
		}

		// Clearing the callback before adding keeps exactly one done handler when the transition
		// is started again.
		m_customAnim.CallBackOnDone = null;
		m_customAnim.CallBackOnDone += m_stateController.OnScreenTransitionDone;
		m_customAnim.Reset ();
		PlayAnimation ();
	}

	private void PlayAnimation()
	{
		m_customAnim.SetAnimationVisibility ();
		m_customAnim.PlayAnimation ();
	}

	#endregion
}
