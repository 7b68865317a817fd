// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): a fighter's
// controls, on the fighter's control object beside its CharacterController. Headless: no physics
// and no animation. A button press starts a move (from a standing pose, or as a combo through the
// running move's frame link); the move runs for its frames, lands its hit on the opponent at its
// hit frame (the opponent's reaction, then the damage through the opponent's HealthManager) and
// ends. Every start, reaction and end is reported to the game (CharacterController callbacks and
// the fighter's InGameEventManager), as the studio's copy of the engine does.
using UnityEngine;

namespace Custom.UFE
{
	public class ControlsScript : MonoBehaviour
	{
		#region engine constants
		/// <summary>
		/// Length in engine frames of the reaction to an ordinary hit.
		/// </summary>
		private const int HitReactionFrames = 18;

		/// <summary>
		/// Length in engine frames of the reaction to a knock-down hit.
		/// </summary>
		private const int KnockDownReactionFrames = 40;

		/// <summary>
		/// Length in engine frames of the reaction to a blocked hit.
		/// </summary>
		private const int BlockReactionFrames = 10;
		#endregion

		#region engine fields
		public CharacterInfo myInfo;
		public GameObject character;
		public ControlsScript opControlsScript;

		/// <summary>
		/// The running copy of the move being executed; null when no move runs.
		/// </summary>
		public MoveInfo currentMove;

		public bool isDead;
		public bool introPlayed;

		/// <summary>
		/// The camera of the special moves' cinematics; the stand-in renders none.
		/// </summary>
		public Camera SpCamera;

		/// <summary>
		/// Scale of the running move's damage; the game sets it from a special move's QTE result.
		/// Each move starts at 1.
		/// </summary>
		public float damageMultiplier = 1f;
		#endregion

		#region state
		private CharacterController m_owner;
		private AbstractInputController m_inputController;
		private MoveSetScript m_moveSet;
		private InGameEventManager m_inGameEvtMgr;

		private eAnimationMovesState m_animState = eAnimationMovesState.idle;
		private float m_stateFrame;
		private int m_stateTotalFrames;
		private bool m_isTimedState;
		private bool m_hitDone;
		private bool m_isCorpse;
		private bool m_inputsLocked;

		private bool m_hasBufferedButton;
		private ButtonPress m_bufferedButton;
		private float m_bufferTimeLeft;
		#endregion

		#region properties
		public InGameEventManager InGameEvtMgr
		{
			get { return m_inGameEvtMgr; }
			set { m_inGameEvtMgr = value; }
		}

		public MoveSetScript MyMoveSet
		{
			get { return m_moveSet; }
		}

		public string MyZombieAssetName
		{
			get { return myInfo.characterName; }
		}

		public Transform MyPelvisTransform
		{
			get { return character.transform; }
		}

		/// <summary>
		/// The game's name of what the character is doing now.
		/// </summary>
		public eAnimationMovesState MyCurrentAnimState
		{
			get { return m_animState; }
		}
		#endregion

		#region setup
		/// <summary>
		/// Called by the engine when it spawns the fighter.
		/// </summary>
		internal void Init(CharacterController a_owner, CharacterInfo a_info, GameObject a_character, MoveSetScript a_moveSet, AbstractInputController a_inputController)
		{
			m_owner = a_owner;
			myInfo = a_info;
			character = a_character;
			m_moveSet = a_moveSet;
			m_inputController = a_inputController;
			m_moveSet.Init(this, a_info.moves);
			m_inputController.Attach(this);
			SetIdle();
		}
		#endregion

		#region state predicates
		public bool IsInIdle()
		{
			return m_animState == eAnimationMovesState.idle;
		}

		public bool IsInMovement()
		{
			return m_animState == eAnimationMovesState.moveForward || m_animState == eAnimationMovesState.moveBack;
		}

		public bool IsInBlockPose()
		{
			return m_animState == eAnimationMovesState.blockingHighPose
				|| m_animState == eAnimationMovesState.blockingCrouchingPose
				|| m_animState == eAnimationMovesState.blockingAirPose;
		}

		public bool IsInLightAttack()
		{
			switch (m_animState)
			{
				case eAnimationMovesState.basicAttack_1:
				case eAnimationMovesState.basicAttack_2:
				case eAnimationMovesState.basicAttack_3:
				case eAnimationMovesState.basicAttack_4:
				case eAnimationMovesState.basicAttack_5:
				case eAnimationMovesState.basicAttack_6:
				case eAnimationMovesState.basicAttack_1_weapon:
				case eAnimationMovesState.basicAttack_2_weapon:
				case eAnimationMovesState.basicAttack_3_weapon:
				case eAnimationMovesState.basicAttack_4_weapon:
				case eAnimationMovesState.basicAttack_5_weapon:
				case eAnimationMovesState.basicAttack_6_weapon:
					return true;
			}
			return false;
		}

		public bool IsInHeavyComboAttack()
		{
			return IsInShortCinematicAction() && !IsReaction(m_animState)
				|| IsInProjectileComboAction()
				|| IsInCinematicBiteAction() && !IsReaction(m_animState)
				|| IsInKnockDownAction();
		}

		/// <summary>
		/// A special move, or the reaction to one.
		/// </summary>
		public bool IsInSpecialMoveAction()
		{
			return m_animState >= eAnimationMovesState.sp1_noweapon && m_animState <= eAnimationMovesState.sp3_weapon_reaction;
		}

		/// <summary>
		/// The short cinematic combo, or the reaction to it.
		/// </summary>
		public bool IsInShortCinematicAction()
		{
			switch (m_animState)
			{
				case eAnimationMovesState.comboAttack_5_ShortCinematic:
				case eAnimationMovesState.comboAttack_5_ShortCinematic_reaction:
				case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
				case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon_reaction:
					return true;
			}
			return false;
		}

		/// <summary>
		/// The cinematic bite combo, or the reaction to it.
		/// </summary>
		public bool IsInCinematicBiteAction()
		{
			switch (m_animState)
			{
				case eAnimationMovesState.comboAttack_7_CinematicBite:
				case eAnimationMovesState.comboAttack_7_CinematicBite_reaction:
				case eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
				case eAnimationMovesState.comboAttack_7_CinematicBite_weapon_reaction:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Any cinematic combo (short cinematic or bite), or the reaction to one.
		/// </summary>
		public bool IsInCinematicComboAction()
		{
			return IsInShortCinematicAction() || IsInCinematicBiteAction();
		}

		public bool IsInProjectileComboAction()
		{
			return m_animState == eAnimationMovesState.comboAttack_6_Projectile
				|| m_animState == eAnimationMovesState.comboAttack_6_Projectile_weapon;
		}

		public bool IsInKnockDownAction()
		{
			return m_animState == eAnimationMovesState.comboAttack_8_KnockDown
				|| m_animState == eAnimationMovesState.comboAttack_8_KnockDown_weapon;
		}

		public bool IsInKnockDownReaction()
		{
			switch (m_animState)
			{
				case eAnimationMovesState.getHitHighKnockdown:
				case eAnimationMovesState.getHitHighLowKnockdown:
				case eAnimationMovesState.getHitKnockBack:
				case eAnimationMovesState.getHitSweep:
					return true;
			}
			return false;
		}

		public bool IsInFalling()
		{
			return m_animState == eAnimationMovesState.fallDown && !m_isCorpse;
		}

		public bool IsInRalletecCinematicIntro()
		{
			return m_animState == eAnimationMovesState.ralletec_intro;
		}
		#endregion

		#region commands
		/// <summary>
		/// Stops the running move at once, without reporting its end; the character stands idle.
		/// </summary>
		public void KillCurrentMove()
		{
			SetIdle();
		}

		public void EndCinematicCameraAnimation()
		{
			// No cinematic camera runs in the stand-in.
		}

		public void PlayMyIdleAnimation()
		{
			SetIdle();
		}

		public void PlayMyFallDownAnimation()
		{
			SetUntimedState(eAnimationMovesState.fallDown);
			m_isCorpse = false;
		}

		/// <summary>
		/// The character lies dead; it stays so until it is set idle again.
		/// </summary>
		public void PlayMyCorpseAnimation()
		{
			SetUntimedState(eAnimationMovesState.fallDown);
			m_isCorpse = true;
		}

		/// <summary>
		/// Ends the hit stun the character is still in (not a reaction an opponent's cinematic move
		/// plays on it): it stands idle again, or lies down for PossibleStates.Down.
		/// </summary>
		public void ResetMyStunFromEarlierReaction(PossibleStates a_state, SubStates a_subState)
		{
			if (!IsInHitStun())
			{
				return;
			}
			if (a_state == PossibleStates.Down)
			{
				SetUntimedState(eAnimationMovesState.fallDown);
			}
			else
			{
				SetIdle();
			}
		}

		/// <summary>
		/// Puts the character model back on its control object.
		/// </summary>
		public void ResetCharacterPositionToControlObject()
		{
			character.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Moves both fighters' control objects to where a cinematic left their models.
		/// </summary>
		public void SetBothCharacterControlTransformPositionAtCinematicMoveEnd()
		{
			MoveControlObjectToCharacter();
			opControlsScript.MoveControlObjectToCharacter();
		}

		public void ResetTimeScale()
		{
			// The stand-in plays no animation whose speed the slow motion would have changed.
		}

		/// <summary>
		/// Locks (true) or unlocks (false) the character's reaction to button presses.
		/// </summary>
		public void UFELockInputs(bool a_lock)
		{
			m_inputsLocked = a_lock;
		}

		/// <summary>
		/// Seconds until the frame link of a_move that leads to a_targetState opens (at least one
		/// engine frame); 0 when a_move has no such link or the link has closed.
		/// </summary>
		public float GetFrameLinkOutGoingInputTime(MoveInfo a_move, eAnimationMovesState a_targetState, string a_zombieAssetName)
		{
			if (null == a_move)
			{
				return 0f;
			}
			foreach (FrameLink link in a_move.frameLinks)
			{
				foreach (MoveInfo linked in link.linkableMoves)
				{
					if (linked.animState == a_targetState && a_move.currentFrame <= link.activeFramesEnds)
					{
						int framesToWait = Mathf.Max(link.activeFramesBegins - a_move.currentFrame, 1);
						return (float)framesToWait / global::UFE.config.fps;
					}
				}
			}
			return 0f;
		}
		#endregion

		#region engine loop
		/// <summary>
		/// A press of an enabled input of this fighter's input controller.
		/// </summary>
		internal void OnButtonPressed(ButtonPress a_button)
		{
			m_owner.MyVirtualInputPressed(a_button);
			if (m_inputsLocked || !enabled || isDead)
			{
				return;
			}
			if (!TryExecute(a_button) && null != currentMove)
			{
				// A combo press a little before its link opens is kept for a moment.
				m_hasBufferedButton = true;
				m_bufferedButton = a_button;
				m_bufferTimeLeft = global::UFE.config.executionBufferTime;
			}
		}

		/// <summary>
		/// Sets a basic pose at once, dropping whatever the character was doing.
		/// </summary>
		internal void PlayBasicState(eAnimationMovesState a_state)
		{
			if (a_state == eAnimationMovesState.idle)
			{
				SetIdle();
			}
			else
			{
				SetUntimedState(a_state);
			}
		}

		/// <summary>
		/// The engine step: walking, then the running move or reaction advances by the frame's
		/// (scaled) time; the hit lands on its frame, and the move ends after its last frame.
		/// </summary>
		private void FixedUpdate()
		{
			float deltaTime = Time.deltaTime;
			UpdateWalk(deltaTime);

			if (m_isTimedState)
			{
				MoveInfo move = currentMove;
				m_stateFrame += global::UFE.config.fps * deltaTime;
				if (null != move)
				{
					move.currentFrame = (int)m_stateFrame;
					if (!m_hitDone && move.hitFrame >= 0 && move.currentFrame >= move.hitFrame)
					{
						m_hitDone = true;
						if (move.animState == eAnimationMovesState.ripoff_noweapon || move.animState == eAnimationMovesState.ripoff_weapon)
						{
							// The rip-off move's event: the sunshine comes out as the move lands.
							m_owner.MySunShineAnimationStart();
						}
						HitOpponent(move);
						if (move != currentMove)
						{
							// The game's answer to the hit has stopped this move.
							return;
						}
					}
				}
				if (m_isTimedState && m_stateFrame >= m_stateTotalFrames)
				{
					EndState();
				}
			}

			UpdateBufferedButton(deltaTime);
		}

		private void UpdateWalk(float a_deltaTime)
		{
			bool forward = m_inputController.GetButton(ButtonPress.Button11_Forward);
			bool backward = m_inputController.GetButton(ButtonPress.Button12_Backward);
			if (isDead || !(IsInIdle() || IsInMovement()))
			{
				return;
			}
			eAnimationMovesState walkState = eAnimationMovesState.idle;
			float direction = Mathf.Sign(opControlsScript.transform.position.x - transform.position.x);
			if (forward)
			{
				walkState = eAnimationMovesState.moveForward;
			}
			else if (backward)
			{
				walkState = eAnimationMovesState.moveBack;
				direction = -direction;
			}

			if (walkState == eAnimationMovesState.idle)
			{
				m_animState = eAnimationMovesState.idle;
				return;
			}
			if (m_animState != walkState)
			{
				m_animState = walkState;
				m_owner.MyVirtualInputPressed(walkState == eAnimationMovesState.moveForward ? ButtonPress.Button11_Forward : ButtonPress.Button12_Backward);
			}
			transform.position += new Vector3(direction * myInfo.physics.moveForwardSpeed * a_deltaTime, 0f, 0f);
		}

		private void UpdateBufferedButton(float a_deltaTime)
		{
			if (!m_hasBufferedButton)
			{
				return;
			}
			m_bufferTimeLeft -= a_deltaTime;
			if (TryExecute(m_bufferedButton) || m_bufferTimeLeft <= 0f)
			{
				m_hasBufferedButton = false;
			}
		}

		/// <summary>
		/// Starts the move the button leads to now, if any.
		/// </summary>
		private bool TryExecute(ButtonPress a_button)
		{
			if (m_inputsLocked || !enabled || isDead)
			{
				return false;
			}
			MoveInfo move = null;
			if (null != currentMove && !IsInBlockPose())
			{
				move = GetLinkedMove(currentMove, a_button);
			}
			else if (IsInIdle() || IsInMovement() || IsInBlockPose())
			{
				move = m_moveSet.GetMove(a_button);
			}
			if (null == move)
			{
				return false;
			}

			if (IsInBlockPose() && move.animState == m_animState)
			{
				// Holding the block keeps the pose up.
				m_stateFrame = 0f;
				return true;
			}
			CastMove(move);
			return true;
		}

		private MoveInfo GetLinkedMove(MoveInfo a_move, ButtonPress a_button)
		{
			foreach (FrameLink link in a_move.frameLinks)
			{
				if (a_move.currentFrame < link.activeFramesBegins || a_move.currentFrame > link.activeFramesEnds)
				{
					continue;
				}
				foreach (MoveInfo linked in link.linkableMoves)
				{
					if (linked.buttonExecution.Length > 0 && linked.buttonExecution[0] == a_button)
					{
						return linked;
					}
				}
			}
			return null;
		}

		private void CastMove(MoveInfo a_move)
		{
			currentMove = Instantiate(a_move);
			currentMove.currentFrame = 0;
			damageMultiplier = 1f;
			m_hitDone = false;
			m_hasBufferedButton = false;
			SetTimedState(a_move.animState, a_move.totalFrames);

			// A cinematic move takes the opponent along from its first frame: the opponent plays
			// its side of the move until the move ends.
			if (a_move.opponentOverride != eAnimationMovesState.none && opControlsScript.CanBeHit())
			{
				opControlsScript.PlayReaction(a_move.opponentOverride, a_move.totalFrames, false);
			}

			eAnimationMovesState state = m_animState;
			if (null != m_inGameEvtMgr)
			{
				m_inGameEvtMgr.MonitorNewAnimationInfo(state, Time.time);
				m_inGameEvtMgr.MonitorUniqueAttacks(state);
				m_inGameEvtMgr.MonitorConsecutiveAnimationStates(state);
				m_inGameEvtMgr.MonitorBasicMediumClassComboKnockDownAttacks(state);
				m_inGameEvtMgr.MonitorCinematicCombosAndSpecialMoves(state);
				m_inGameEvtMgr.MonitorProjectileCombos(state);
				m_inGameEvtMgr.MonitorIntroWinGroggyAndTaunt(state);
				m_inGameEvtMgr.MonitorAttacksForDifferentInputsUsed(currentMove);
			}
			m_owner.MyMoveStarted(currentMove);
			m_owner.MyNewAnimationStarted(state);
		}

		/// <summary>
		/// The running move's hit reaches the opponent: the opponent reacts (blocks or is hit; an
		/// opponent taken along by a cinematic move is already in its reaction), then takes the
		/// damage.
		/// </summary>
		private void HitOpponent(MoveInfo a_move)
		{
			ControlsScript opponent = opControlsScript;
			if (!opponent.CanBeHit())
			{
				return;
			}

			eAnimationMovesState attackState = a_move.animState;
			bool takesOpponentAlong = a_move.opponentOverride != eAnimationMovesState.none;
			bool isBlocked = !takesOpponentAlong && opponent.IsBlocking();
			bool isProjectile = attackState == eAnimationMovesState.comboAttack_6_Projectile || attackState == eAnimationMovesState.comboAttack_6_Projectile_weapon;

			if (isBlocked)
			{
				opponent.PlayReaction(eAnimationMovesState.blockingHighHit, BlockReactionFrames, isProjectile);
			}
			else if (isProjectile || IsInKnockDownAction())
			{
				opponent.PlayReaction(eAnimationMovesState.getHitHighKnockdown, KnockDownReactionFrames, isProjectile);
			}
			else if (!takesOpponentAlong)
			{
				opponent.PlayReaction(eAnimationMovesState.getHitHigh, HitReactionFrames, isProjectile);
			}

			if (isProjectile)
			{
				m_owner.MyProjectileFirstHit();
			}
			if (isBlocked)
			{
				opponent.m_owner.GetHitBlocking();
			}
			else
			{
				opponent.m_owner.GetHitNormal();
			}
			opponent.m_owner.HealthMgr.ApplyHit(m_owner, attackState, a_move.damage * damageMultiplier, isBlocked, opponent.transform);
		}

		/// <summary>
		/// The character is hit: whatever it was doing stops and it plays the reaction.
		/// </summary>
		private void PlayReaction(eAnimationMovesState a_reaction, int a_frames, bool a_isProjectileHit)
		{
			currentMove = null;
			m_hasBufferedButton = false;
			SetTimedState(a_reaction, a_frames);

			if (null != m_inGameEvtMgr)
			{
				m_inGameEvtMgr.MonitorNewAnimationInfo(a_reaction, Time.time);
				m_inGameEvtMgr.MonitorConsecutiveAnimationStates(a_reaction);
				if (a_isProjectileHit)
				{
					m_inGameEvtMgr.MonitorProjectileReactions(a_reaction);
				}
				else
				{
					m_inGameEvtMgr.MonitorCommonReactions(a_reaction);
				}
			}
			m_owner.MyNewAnimationStarted(a_reaction);
		}

		/// <summary>
		/// The running move or reaction has played all its frames. A move's end is reported; a
		/// reaction just ends.
		/// </summary>
		private void EndState()
		{
			eAnimationMovesState finishedState = m_animState;
			bool wasMove = null != currentMove;
			SetIdle();
			if (wasMove)
			{
				if (null != m_inGameEvtMgr)
				{
					m_inGameEvtMgr.MonitorActionMoveCompletion(finishedState);
				}
				m_owner.MyActionMoveCompleted(finishedState);
			}
		}
		#endregion

		#region helpers
		private void SetIdle()
		{
			SetUntimedState(eAnimationMovesState.idle);
			m_isCorpse = false;
		}

		private void SetUntimedState(eAnimationMovesState a_state)
		{
			currentMove = null;
			m_hasBufferedButton = false;
			m_animState = a_state;
			m_isTimedState = false;
			m_stateFrame = 0f;
			m_stateTotalFrames = 0;
		}

		private void SetTimedState(eAnimationMovesState a_state, int a_totalFrames)
		{
			m_animState = a_state;
			m_isTimedState = true;
			m_isCorpse = false;
			m_stateFrame = 0f;
			m_stateTotalFrames = a_totalFrames;
		}

		/// <summary>
		/// Whether the character is standing to be hit (not dead, not lying on the ground).
		/// </summary>
		private bool CanBeHit()
		{
			return !isDead && m_animState != eAnimationMovesState.fallDown;
		}

		private bool IsBlocking()
		{
			return IsInBlockPose()
				|| m_animState == eAnimationMovesState.blockingHighHit
				|| m_animState == eAnimationMovesState.blockingCrouchingHit
				|| m_animState == eAnimationMovesState.blockingLowHit
				|| m_animState == eAnimationMovesState.blockingAirHit;
		}

		private bool IsInHitStun()
		{
			return null == currentMove && m_isTimedState && !IsReaction(m_animState);
		}

		private static bool IsReaction(eAnimationMovesState a_state)
		{
			return a_state.ToString().EndsWith("_reaction");
		}

		private void MoveControlObjectToCharacter()
		{
			Vector3 modelPosition = character.transform.position;
			transform.position = modelPosition;
			character.transform.localPosition = Vector3.zero;
		}
		#endregion
	}
}
