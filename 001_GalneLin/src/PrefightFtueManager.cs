/*
 * Chooses and starts the prefight tutorial phase from an index saved under
 * FTUE_PREFIGHT_PHASE_OVER, advancing and saving that index whenever a phase reports its end.
 */
using UnityEngine;

public class PrefightFtueManager : FtueManagerBase
{
	#region DECLARATION
	[SerializeField]
	public const string BoostFightKey = "fight_3";
	public const string EquipmentFightKey = "fight_2";

	public enum FTUEPrefightStates
	{
		FightCTA = 0,
		EquipmentIcon = 1,
		Boost = 2,
		CTA = 3,
	}
	#endregion

	#region PUBLIC_METHODS
	public override void OnCurrentPhaseEnd()
	{
		FtuePrefightDataManager dataManager = new FtuePrefightDataManager();
		NextPhase();
		dataManager.SetCurrentPhase(m_currentPhase);
		SetCurrentPhase();
	}
	#endregion
	
	#region PRIVATE_METHODS
	//connect with external class
	public void SetCurrentPhase()
	{
		//Getting current phase when screen opens for first time only
		FtuePrefightDataManager dataManager = new FtuePrefightDataManager();
		m_currentPhase = dataManager.GetCurrentPhase();
		if (m_currentPhase < m_phaseList.Count)
		{
			// Phase 0 is skipped in the fights keyed "fight_3" and "fight_2". OnCurrentPhaseEnd
			// advances and saves the index, then calls back into this method, which reads the new
			// index and sets up that phase instead. Example: a saved 0 in "fight_2" leads to
			// whichever phase NextPhase moves to.
			if(m_currentPhase == 0)
			{
				if(GalneLin.GameManager.Instance.CurrentFightMode.Key == BoostFightKey || GalneLin.GameManager.Instance.CurrentFightMode.Key == EquipmentFightKey)
				{
					OnCurrentPhaseEnd();
					return;
				}
			}
			//set file to current phase
			SetPhaseToCurrent();
			m_phaseList[m_currentPhase].SetThisPhase();
			// Registering OnCurrentPhaseEnd lets the phase's own end advance the flow.
			m_phaseList[m_currentPhase].RegisterDel(OnCurrentPhaseEnd);
		}
	}
	
	public void LeaveCurrentPhase()
	{
		if (m_currentPhase < m_phaseList.Count)
		{
			m_phaseList[m_currentPhase].OnLeave();
		}
	}
	#endregion

	#region NOT_USING
	public override void MyAnimationStarted (Custom.UFE.eAnimationMovesState _AnimState)
	{}
	
	public override void MyActionMoveCompleted (Custom.UFE.eAnimationMovesState _AnimState)
	{}
	#endregion
}

internal class FtuePrefightDataManager : DataHandlerBase{

	private string FTUE_PREFIGHT_PHASE_OVER = "FTUE_PREFIGHT_PHASE_OVER";

	public FtuePrefightDataManager()
	{}
	
	~FtuePrefightDataManager(){}
	
	#region PUBLIC_METHODS
	public void SetCurrentPhase(int a_phaseId)
	{
		DataUtility.SetInt(FTUE_PREFIGHT_PHASE_OVER,a_phaseId);
	}
	
	public int GetCurrentPhase()
	{
		// Returns 0 when nothing is saved, so a fresh profile starts at the first phase.
		return DataUtility.GetInt(FTUE_PREFIGHT_PHASE_OVER,0);
	}
	#endregion
}
