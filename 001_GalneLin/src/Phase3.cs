/*
 * Runs the last store-tutorial step. It shows one localized prompt from the guide character and
 * lets other code end the phase. StoreFtuePhase2 calls ShowMessage when the lab returns to its
 * selection screen.
 */
using UnityEngine;

public class Phase3 :FtuePhaseBase
{
	[SerializeField]
	private ZombieStoreFtueManager m_storeMamager;
	[SerializeField]
	private FTUEMessage m_npcMessage;

	protected override void Start()
	{
		// The message is reset before base.Start runs.
		m_npcMessage.OnReset();
		base.Start();
	}

	protected override void Update ()
	{
		base.Update();

	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		m_npcMessage.OnClose();
		base.OnDisable();
	
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void EndPhase()
	{
		base.EndPhase();

	}
	
	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		// Keeps the end callback in m_onEnd and does not call the base implementation.
		m_onEnd = a_onEnd; 
	}

	public void End()
	{
		EndPhase();
	}

	public void ShowMessage()
	{
		m_npcMessage.SetCharacter ="npc_lucrezia_small";
		m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_STORENEXT");
		m_npcMessage.ShowMessage();
	
	}

	private void OnClickBtton(GameObject _obj)
	{
		EndPhase();
		m_storeMamager.OnNextCalltoAction(true);
	}
}
