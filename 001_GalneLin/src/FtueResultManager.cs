/*
 * Tracks the result-screen tutorial phase in saved data, so the current phase carries over between
 * screen visits. Each phase end advances, saves and reloads the index, then sets up the phase at
 * that index.
 */
using UnityEngine;

public class FtueResultManager : FtueManagerBase {

	#region PUBLIC_METHODS
	public override void OnCurrentPhaseEnd()
	{
		ResultFtueDataManager dataManager = new ResultFtueDataManager();
		NextPhase();
		dataManager.SetCurrentPhase(m_currentPhase);
		SetCurrentPhase();
		Debug.Log ("On Phase ENd...");
	}
	#endregion

	#region PRIVATE_METHODS
	public void SetCurrentPhase()
	{
		ResultFtueDataManager dataManager = new ResultFtueDataManager();
		// The saved index, or 0 when none is stored, replaces the in-memory one. An index at or
		// past the end of the list sets up nothing, which is how the tutorial finishes.
		m_currentPhase = dataManager.GetCurrentPhase();
		Debug.Log ("CurrentPhase.." + m_currentPhase);
		int currentPhase = m_currentPhase;
		if (m_currentPhase < m_phaseList.Count)
		{
			SetPhaseToCurrent();
			m_phaseList[currentPhase].SetThisPhase();
			m_phaseList[currentPhase].RegisterDel(OnCurrentPhaseEnd);
		}
	}
	
	public void LeaveCurrentPhase()
	{
		Debug.Log ("LeaveCurrentPhase..." + m_currentPhase);
		if (m_currentPhase < m_phaseList.Count)
		{
			m_phaseList[m_currentPhase].OnLeave();
		}
	}
	#endregion
	
	#region DATA_HANDLER
	private class ResultFtueDataManager : DataHandlerBase
	{
		/// <summary>
		/// Key under which the result phase index is stored through DataUtility.
		/// </summary>
		private string FTUE_RESULT_PHASE_OVER = "FTUE_RESULT_PHASE_OVER";
		
		public ResultFtueDataManager(){}
		
		~ResultFtueDataManager(){}
		
		#region PUBLIC_METHODS
		public void SetCurrentPhase(int a_phaseId)
		{
			DataUtility.SetInt(FTUE_RESULT_PHASE_OVER,a_phaseId);
		}
		
		public int GetCurrentPhase()
		{
			return DataUtility.GetInt(FTUE_RESULT_PHASE_OVER,0);
		}
		#endregion
	}
	#endregion

	#region NOT_USING
	public override void MyAnimationStarted (Custom.UFE.eAnimationMovesState _AnimState)
	{}
	
	public override void MyActionMoveCompleted (Custom.UFE.eAnimationMovesState _AnimState)
	{}
	#endregion
}
