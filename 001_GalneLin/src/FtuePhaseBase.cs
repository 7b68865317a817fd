/*
 * Abstract base for tutorial phases: a manager starts a phase with SetThisPhase and hands it an
 * end callback through RegisterDel, and the phase calls EndPhase to invoke it.
 */
using UnityEngine;

public abstract class FtuePhaseBase : MonoBehaviour {
	
	protected MyDelegates.DelegateVoid m_onEnd;
	protected FtueManagerBase m_ftueMag;

	public FtueManagerBase SetFtueManagerBase
	{
		get{return m_ftueMag;}
		set{m_ftueMag = value;}
	}

	protected virtual void Start()
	{
	
	}

	protected virtual void OnEnable()
	{
		
	}
	
	protected virtual void OnDisable()
	{
		
	}
	
	protected virtual void Update ()
	{
		
	}
	
	protected virtual void OnDestroy()
	{

	}
	
	public abstract void RegisterDel(MyDelegates.DelegateVoid a_onEnd);
		
	protected  virtual void EndPhase()
	{
		// Does nothing when no callback has been registered.
		if(m_onEnd!=null)
			m_onEnd();
	}

	public virtual void OnResetDefault()
	{
		
	}

	public virtual void SetThisPhase()
	{
		
	}

	public virtual void OnLeave()
	{

	}

	public virtual void OnTap()
	{
	
	}
}
