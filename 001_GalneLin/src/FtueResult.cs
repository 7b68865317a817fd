/*
 * Runs the result-screen tutorial around the wrangler level-up popup. In a tutorial fight it hooks
 * the UI controller's level-up callback. When the popup appears it forces phase 0 and starts its
 * message, and when the popup closes it forces phase 1 and notifies that phase. OnActiveResultFtue
 * decides whether the tutorial object and the m_HideObj objects are shown.
 */
using UnityEngine;

public class FtueResult : FtueManagerBase 
{

	#region declaration
	[SerializeField]
	private GameObject[] m_HideObj ;

	[SerializeField]
	private MainMenuUIController m_uicontroller;

	private RG.POPUP.PopUp m_wranglerPopup;
	#endregion

	public RG.POPUP.PopUp GetPopup
	{
		get {return m_wranglerPopup;}
	}

	protected override void Start ()
	{
		if(GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
		{
			m_uicontroller.OnWranglerLvlUP = CallWranglerUp;
		}
		SetPhaseToCurrent ();
		base.Start ();
	}
	
	protected override void Update ()
	{
		base.Update ();
	}
	
	public override void OnReset ()
	{
		base.OnReset ();
	}

	/// <summary>
	/// Drops the UI callback and the popup subscription so neither calls into a destroyed object.
	/// </summary>
	protected override void OnDestroy ()
	{
		m_uicontroller.OnWranglerLvlUP = null;
		if(m_wranglerPopup != null && m_wranglerPopup.OnClosed != null)
		{
			m_wranglerPopup.OnClosed -= OnClosePop;
		}
		base.OnDestroy ();
	}
	#region PUBLIC_METHODS
	public override void NextPhase ()
	{
		base.NextPhase ();
	}
	
	public override void OnCurrentPhaseEnd()
	{
		NextPhase();
		SetPhaseToCurrent();
	}
	
	public override void SetPhaseToCurrent()
	{
		base.SetPhaseToCurrent();
	}
	#endregion

	#region PRIVATE_METHODS
	private void CallWranglerUp(RG.POPUP.PopUp a_wranglerPopup)
	{
		m_wranglerPopup = a_wranglerPopup;
		m_wranglerPopup.OnClosed += OnClosePop;
		// The phase index is set directly rather than advanced, so element 0 of m_phaseList must
		// be a FtueResultPhase1 and element 1 a FtueResultPhase2; any other type makes the as-cast
		// null.
		m_currentPhase = 0;
		SetPhaseToCurrent();
		FtueResultPhase1 phase = m_phaseList[0] as FtueResultPhase1;
		phase.OnLevelUp();
	}

	private void OnClosePop()
	{
		m_currentPhase = 1;
		SetPhaseToCurrent();
		FtueResultPhase2 phase = m_phaseList[1] as FtueResultPhase2;
		phase.OnWranglerClose();
	}

	public void OnActiveResultFtue(bool _flag)
	{
		// Shown only at the FTUE_RESULT stage with a true flag, which also hides the m_HideObj
		// objects and clears the saved result flag. Otherwise the object is hidden, and in a
		// tutorial fight those objects are shown again.
		if(GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT && _flag)
		{
			gameObject.SetActive(_flag);
			OnObjectEnabel(false);
			GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetResultFtue = false;
		}
		else
		{
			if(GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
			{
				OnObjectEnabel(true);
			}
			gameObject.SetActive(false);
		}
	}

	public void OnObjectEnabel(bool _flag)
	{
		for (int i = 0; i < m_HideObj.Length; i++) 
		{
			m_HideObj[i].SetActive(_flag);		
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
