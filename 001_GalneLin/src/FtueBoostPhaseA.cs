/*
 * A tutorial phase whose hooks are empty; RegisterDel discards the end callback.
 */
using UnityEngine;

public class FtueBoostPhaseA : FtuePhaseBase {

	protected override void Start () 
	{

	}

	protected override void Update () 
	{
		
	}

	public override void RegisterDel (MyDelegates.DelegateVoid a_onEnd)
	{
	}
}
