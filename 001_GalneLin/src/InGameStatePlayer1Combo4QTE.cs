/*
 * Holds the id for player 1's combo-4 QTE state. Apart from setting that id, Enter and OnUpdate
 * forward to the base class, and Leave and the remaining callbacks do nothing.
 */
using SmartMath;

public class InGameStatePlayer1Combo4QTE : InGameStateBase
{
	//---------------------------------------
	public InGameStatePlayer1Combo4QTE(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		// This id is the only state-specific value set here.
		m_eStateId = eInGameStates.PLAYER1_COMBO4_QTE;
	}

	//---------------------------------------
	~InGameStatePlayer1Combo4QTE()
	{

	}

	//---------------------------------------
	public override void Init()
	{
			
	}

	//---------------------------------------
	public override void Enter()
	{
		base.Enter();

	}


	//---------------------------------------
	public override void Leave()
	{

	}

	//---------------------------------------
	public override void OnUpdate()
	{
		base.OnUpdate();
	}

	//---------------------------------------
	public override void OnLateUpdate()
	{
	}

	//---------------------------------------
	public override void OnFixedUpdate()
	{
	}

	//---------------------------------------
	public override void OnDestroy()
	{
	}

	//---------------------------------------
	public override void OnParentInit(UnityEngine.GameObject _base)
	{
	}  
}
