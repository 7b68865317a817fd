/*
 * Keeps the fight's states in a dictionary keyed by the numeric eInGameStates value and puts typed
 * wrappers over the generic CZF_StateMachine. PopulateMyStateMachine creates one state object per
 * requested id. ChangeState and the two current-state properties convert between the enum and the
 * stored uint. The update hooks pass straight through to the base, except that OnUpdate is held
 * back while the time scale is zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GalneLin
{
	[Serializable]
	public class InGameStateMachineBase : CZF_StateMachine
	{
		public InGameStateMachineBase()
		{
			// Starts empty and only PopulateMyStateMachine adds states, so a state must be
			// registered before CurrentState can look it up.
			this.m_states = new Dictionary<uint, CZF_StateBase>();
		}

		~InGameStateMachineBase()
		{
		}

		/// <summary>
		/// Builds the state subclass for each id and adds it under its uint value. A generic
		/// InGameStateBase is created first and replaced in every listed case, and each state
		/// constructor looks up the level controller in the scene. Ids with no case, such as LAST,
		/// are dropped and never registered. Dictionary.Add throws on an id that is already
		/// present, so listing a state twice or populating twice fails.
		/// </summary>
		public void PopulateMyStateMachine(params eInGameStates[] a_myStates)
		{
			foreach (eInGameStates state in a_myStates)
			{
				InGameStateBase iGSB = new InGameStateBase((uint)state, state.ToString(), null);
				eInGameStates eInGameStates = state;
				switch (eInGameStates)
				{
				case eInGameStates.INIT:
					iGSB = new InGameStateInit((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.FIGHT:
					iGSB = new InGameStateFight((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PAUSED:
					iGSB = new InGameStatePaused((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_INTRO:
					iGSB = new InGameStatePlayer1Intro((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER2_INTRO:
					iGSB = new InGameStatePlayer2Intro((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.COUNTDOWN321:
					iGSB = new InGameStateCountDown321((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_SPMOVE1:
					iGSB = new InGameStatePlayer1SPMove1QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_SPMOVE2:
					iGSB = new InGameStatePlayer1SPMove2QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_SPMOVE3:
					iGSB = new InGameStatePlayer1SPMove3QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER2_SPMOVE1:
					iGSB = new InGameStatePlayer2SPMove1QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER2_SPMOVE2:
					iGSB = new InGameStatePlayer2SPMove2QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER2_SPMOVE3:
					iGSB = new InGameStatePlayer2SPMove3QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_COMBO4_QTE:
					iGSB = new InGameStatePlayer1Combo4QTE((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_RIP_OFF_QTE:
					iGSB = new InGameStatePlayer1RipOff((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL:
					iGSB = new InGameStatePlayer1RipOffFail((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_WIN_FIGHT:
					iGSB = new InGameStatePlayer1Win((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.PLAYER1_LOSE_FIGHT:
					iGSB = new InGameStatePlayer1Lose((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.RESULT_SCREEN:
					iGSB = new InGameStateResultScreen((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				case eInGameStates.FTUE_LUCREZIA_POPUP:
					iGSB = new InGameStateFTUELucreziaPopUp((uint)state, state.ToString(), null);
					this.m_states.Add((uint)state, iGSB);
					break;
				}
			}
		}

		public void ChangeState(eInGameStates a_newState)
		{
			base.ChangeState((uint)a_newState);
		}

		/// <summary>
		/// Throws KeyNotFoundException if the current id was never registered; the cast assumes the
		/// stored state is an InGameStateBase.
		/// </summary>
		public InGameStateBase CurrentState
		{
			get
			{
				return (InGameStateBase)this.m_states[this.m_currentState];
			}
		}

		public eInGameStates CurrentStateId
		{
			get
			{
				return (eInGameStates)this.m_currentState;
			}
		}

		/// <summary>
		/// Skips state updates while Time.timeScale is 0, so a zero time scale freezes state logic
		/// driven from OnUpdate; late and fixed updates are not gated.
		/// </summary>
		public override void OnUpdate()
		{
			if (Time.timeScale > 0f)
			{
				base.OnUpdate();
			}
		}

		public override void OnFixedUpdate()
		{
			base.OnFixedUpdate();
		}

		public override void OnLateUpdate()
		{
			base.OnLateUpdate();
		}
	}
}
