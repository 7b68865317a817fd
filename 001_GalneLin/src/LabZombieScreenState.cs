/*
 * UI state for the zombie lab. Init hides its controller's object, and Enter shows it and calls
 * SetInitialState on it as a LabZombieScreenController, which shows the stored sub-screen again.
 */
using GalneLin;

public class LabZombieScreenState : UIStateBase
{
	public LabZombieScreenState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
	}

	~LabZombieScreenState()
	{
	}

	public override void Init()
	{
		base.Init();
		m_stateController.gameObject.SetActive(false);
	}

	public override void Enter()
	{
		m_stateController.gameObject.SetActive(true);
		((LabZombieScreenController)m_stateController).SetInitialState();
	}

	public override void OnDestroy()
	{
	}
}
