/*
 * Marks the starting state of the machine. Its only work is to tag itself with the INIT id, and
 * Enter, Leave and OnUpdate forward to the base class. The other callbacks are empty.
 */
using SmartMath;

public class InGameStateInit : InGameStateBase
{
	//---------------------------------------
	public InGameStateInit(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		// This id is how the machine identifies the first state it holds.
		m_eStateId = eInGameStates.INIT;
	}

	//---------------------------------------
	~InGameStateInit()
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
		// Unlike several other states, Leave here calls the base implementation.
		base.Leave();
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
