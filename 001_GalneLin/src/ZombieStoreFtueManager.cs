/*
 * Runs the zombie store tutorial phases and forwards button and marker requests to
 * ZombieStoreFtue. Start clears the result tutorial flag, hides the next and back markers, and
 * resets to phase 0. It restarts the current phase only if SetPhaseToCurrent already ran.
 * Non-zombie purchases are routed to the second phase.
 */
using UnityEngine;

public class ZombieStoreFtueManager : FtueManagerBase 
{

	#region inspector variable

	[SerializeField]
	private ZombieStoreFtue m_zombieStoreFtue = null;

	[SerializeField]
	private ZombieStatsScreenToggleController m_ToggleControl = null;

	#endregion

	#region private and protected methods

	protected override void Start()
	{
		GalneLin.GameManager.Instance.ISResultFTUE = false;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetResultFtue = false;
		OnNextCalltoAction(false);
		OnBackCalltoAction(false);
		OnReset();
		// When activation came from SetPhaseToCurrent, Start runs after it, and this call restarts
		// phase 0 following the reset. Otherwise no phase starts here.
		if(IsStartCall)
		{
			SetPhaseToCurrent();
		}
		IsStartCall = true;
	}

	void OnEnable()
	{
		m_ToggleControl.NonZombiePurchaseEvent += OnNonZombiePurchaseEvent;
	}

	void OnDisable()
	{
		m_ToggleControl.NonZombiePurchaseEvent -= OnNonZombiePurchaseEvent;
	}

	protected override void Update()
	{

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void NextPhase()
	{
		base.NextPhase();
	}

	public override void OnCurrentPhaseEnd()
	{
		NextPhase();
		SetPhaseToCurrent();
	}

	public override void SetPhaseToCurrent()
	{
		gameObject.SetActive(true);
		IsStartCall = true;
		base.SetPhaseToCurrent();
	}

	public override void OnReset()
	{
		base.OnReset();
		m_currentPhase = 0;
	}

	public override void MyAnimationStarted(Custom.UFE.eAnimationMovesState _AnimState)
	{

	}

	public override void MyActionMoveCompleted(Custom.UFE.eAnimationMovesState _AnimState)
	{

	}

	void OnNonZombiePurchaseEvent(eStoreItemState _tab)
	{
		if(m_currentPhase < m_phaseList.Count)
		{
			// The event always goes to the second list entry, as long as the current index is
			// below the phase count.
			StoreFtuePhase2 _phase = (StoreFtuePhase2)m_phaseList[1];
			if(_phase!= null)
			{
				_phase.OnNonZombiePurchaseEvent(_tab);
			}
		}
	}

	public void OnBackCalltoAction(bool _flag)
	{	
		m_zombieStoreFtue.OnHudBackButtonEnabled(_flag);
	}

	public void OnNextCalltoAction(bool _flag)
	{
		m_zombieStoreFtue.OnNextCalltoAction(_flag);
	}

	public void OnEnableZombieIcon(bool _flag)
	{
		m_zombieStoreFtue.OnEnableZombieIcon(_flag);
	}

	#endregion

}
