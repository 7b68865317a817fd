using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;

/// <summary>
/// Base of the tutorial managers. A manager owns an ordered list of phases and the index of the
/// current one: SetPhaseToCurrent shows that phase alone and gives it the manager's end callback,
/// NextPhase moves the index on, and an index past the list leaves every phase hidden, which ends
/// the tutorial.
/// </summary>
public abstract class FtueManagerBase : MonoBehaviour
{
	#region declaration
	/// <summary>
	/// The phases in the order they run; each phase is a game object of its own.
	/// </summary>
	[SerializeField]
	protected List<FtuePhaseBase> m_phaseList = new List<FtuePhaseBase>();

	/// <summary>
	/// Index into m_phaseList of the phase that runs now.
	/// </summary>
	protected int m_currentPhase = 0;

	private bool m_isStartCall = false;

	private bool m_isBasicAttackTutorial = false;
	#endregion

	#region properties
	/// <summary>
	/// Kept by the subclasses that must not set a phase up before their own start-up has run.
	/// </summary>
	protected bool IsStartCall
	{
		get { return m_isStartCall; }
		set { m_isStartCall = value; }
	}

	/// <summary>
	/// True while the running phase teaches the basic (light) attack.
	/// </summary>
	public bool ISBasicAttackTutorial
	{
		get { return m_isBasicAttackTutorial; }
		set { m_isBasicAttackTutorial = value; }
	}

	/// <summary>
	/// True while a tutorial message dialog is on screen.
	/// </summary>
	public bool ISDialogPop
	{
		get { return GalneLin.GameManager.Instance.ISDialogPop; }
	}
	#endregion

	#region UNITY_METHODS
	/// <summary>
	/// Sets the current phase up; a manager that waits or prepares first does not call it.
	/// </summary>
	protected virtual void Start()
	{
		SetPhaseToCurrent();
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// Puts every phase back to its default state and hides it. The index is left as it is.
	/// </summary>
	public virtual void OnReset()
	{
		for (int i = 0; i < m_phaseList.Count; i++)
		{
			m_phaseList[i].OnResetDefault();
			m_phaseList[i].gameObject.SetActive(false);
		}
	}

	public virtual void NextPhase()
	{
		m_currentPhase++;
	}

	/// <summary>
	/// Hides every other phase and takes back its end callback, then gives the current phase the
	/// end callback and shows it, so its OnEnable and Start run with the callback in place. With
	/// the index past the list every phase stays hidden.
	/// </summary>
	public virtual void SetPhaseToCurrent()
	{
		for (int i = 0; i < m_phaseList.Count; i++)
		{
			FtuePhaseBase phase = m_phaseList[i];
			phase.SetFtueManagerBase = this;
			if (i != m_currentPhase)
			{
				phase.RegisterDel(null);
				phase.gameObject.SetActive(false);
			}
		}

		if (m_currentPhase >= 0 && m_currentPhase < m_phaseList.Count)
		{
			FtuePhaseBase current = m_phaseList[m_currentPhase];
			current.RegisterDel(OnCurrentPhaseEnd);
			current.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// End callback of the current phase: moves on to the next phase and sets it up.
	/// </summary>
	public virtual void OnCurrentPhaseEnd()
	{
		NextPhase();
		SetPhaseToCurrent();
	}

	/// <summary>
	/// Called when one of the player's moves starts.
	/// </summary>
	public abstract void MyAnimationStarted(eAnimationMovesState _AnimState);

	/// <summary>
	/// Called when one of the player's moves has finished.
	/// </summary>
	public abstract void MyActionMoveCompleted(eAnimationMovesState _AnimState);
	#endregion
}
