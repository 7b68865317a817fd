/*
 * Tracks league-selection tutorial progress as a phase index stored under a fixed key through
 * DataUtility, defaulting to 0. When a phase ends, the manager moves on with NextPhase and saves
 * m_currentPhase. It then reloads that index and starts the phase it names, if any.
 */
using UnityEngine;
using Custom.UFE;

public class LeagueSelectionFtueManager : FtueManagerBase {

	private class FtueLeagueSelectionDataManager : DataHandlerBase
	{
		private string FTUE_LEAGUE_SELECTION_PHASE_OVER = "FTUE_LEAGUE_SELECTION_PHASE_OVER";
	

		//Constructor
		public FtueLeagueSelectionDataManager():base()
		{

		}
		//Destructor
		~FtueLeagueSelectionDataManager()
		{
			
		}

		/// <summary>
		/// Sets the last current phase.
		/// </summary>
		/// <param name="a_phaseId">A phase identifier.</param>
		public void SetCurrentPhase(int a_phaseId)
		{
			DataUtility.SetInt(FTUE_LEAGUE_SELECTION_PHASE_OVER, a_phaseId);
		}

		/// <summary>
		/// Gets the last current phase.
		/// </summary>
		/// <returns>The last current phase.</returns>
		public int GetCurrentPhase()
		{
			// Returns 0 when nothing has been saved, so the tutorial begins at the first phase.
			return DataUtility.GetInt(FTUE_LEAGUE_SELECTION_PHASE_OVER, 0);
		}
	}

	public override void OnCurrentPhaseEnd ()
	{
		FtueLeagueSelectionDataManager l_ftueLeagueDataMag = new FtueLeagueSelectionDataManager();

		NextPhase ();
		l_ftueLeagueDataMag.SetCurrentPhase(m_currentPhase);
		SetCurrentPhase();
	}

	public void SetCurrentPhase()
	{
		FtueLeagueSelectionDataManager l_ftueLeagueDataMag = new FtueLeagueSelectionDataManager();

		m_currentPhase = l_ftueLeagueDataMag.GetCurrentPhase();

		int l_currentPhase = m_currentPhase;

		// Once the stored index reaches the phase count, for example 4 with four phases, no phase
		// starts.
		if (m_currentPhase < m_phaseList.Count) {
			SetPhaseToCurrent();
			// The phase is started before its end callback is registered.
			m_phaseList [l_currentPhase].SetThisPhase ();
			m_phaseList [l_currentPhase].RegisterDel (OnCurrentPhaseEnd);
		}
	}

	public void LeaveCurrentPhase()
	{
		if (m_currentPhase < m_phaseList.Count) {
			m_phaseList [m_currentPhase].OnLeave ();
		}
	}

    public override void MyAnimationStarted(eAnimationMovesState _AnimState)
    {
        
    }

    public override void MyActionMoveCompleted(eAnimationMovesState _AnimState)
    {
        
    }
}
