/*
 * Base for in-game fight states. Every instance finds the scene's level controller at
 * construction, and the CZF_StateBase lifecycle overrides are left empty for subclasses to fill
 * in.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameStateBase : CZF_StateBase
{
	protected LevelController m_LevelController;

	protected eInGameStates m_eStateId = eInGameStates.LAST;

	protected LevelController LvlController
	{
		get
		{
			return this.m_LevelController;
		}
		set
		{
			this.m_LevelController = value;
		}
	}

	public InGameStateBase(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData) : base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		this.m_eStateId = eInGameStates.LAST;
		// GameObject.Find returns null if no active object has this exact name, and GetComponent
		// then throws, so states can only be built once the level controller is in the scene.
		this.LvlController = GameObject.Find("(Level Controller)").GetComponent<LevelController>();
	}

	~InGameStateBase()
	{
	}

	public override void Init()
	{
	}

	public override void Enter()
	{
	}

	public override void Leave()
	{
	}

	public override void OnUpdate()
	{
	}

	public override void OnLateUpdate()
	{
	}

	public override void OnFixedUpdate()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void OnParentInit(GameObject _base)
	{
	}

	public eInGameStates MyStateID
	{
		get
		{
			return this.m_eStateId;
		}
	}
}
