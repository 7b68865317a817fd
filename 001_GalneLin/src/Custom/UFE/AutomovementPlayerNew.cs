/*
 * Closes the gap between both fighters at once. While they are farther apart than a target, it
 * presses forward for player 1 and sends move-forward to player 2; otherwise it releases both.
 * Init must run first: it finds both input controllers and fighters, works out the target and the
 * per-pair offsets, and sets the flag that Update checks. An IdleSet timer pauses this, and
 * IsPlayerWalking reports the walking flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Custom.UFE
{
	public class AutoMovementPlayerNew : MonoBehaviour
	{
		public AutoMotionData m_autoMotionData;
		public bool m_isPlayerPriority;
		public bool m_isAIPriority;
		public bool m_isHighPrecisionEnabled;
		
		public List<CharacterStateMonitor.eCharacterStates> m_bannedPlayerStates;
		public List<CharacterStateMonitor.eCharacterStates> m_bannedAIStates;
		public bool m_useSameStatesForBoth;
		private float m_fSeparationAtRoundStart;
		/// <summary>
		/// -1 means no fixed value; Init then uses the sum of both fighters' average hit reach.
		/// </summary>
		public float m_optimalSepration = -1;
		private float m_fTargetSeparation;
		private float m_fIdleWaitTimer;
		private float m_fIdleSetTimeStamp;
		private RalletecInputControllerPlayer1 m_objInputControllerP1;
		private RalletecInputControllerPlayer2 m_objInputControllerP2;
		private bool m_bIsIdleSet;
		private bool m_isPlayer1Moving;
		private bool m_isPlayer2Moving;
		private float fMeanIdleWaitDuration = 0.5f;
		Transform m_p1trans;
		Transform m_p2trans;
		ControlsScript m_p1Control;
		ControlsScript m_p2Control;
		LevelController m_levelController;
		
		float m_fSeparation;
		public float m_separationOffsetP1 = 0.2f;
		public float m_separationOffsetP2 = 0.2f;
		
		private int m_moveCount;
		
		//Walk Adv
		private int m_moveFrameAdvantage = 2;
		private bool m_isInitialized = false;
		// Use this for initialization
		void Start()
		{
		}
		public void Init(LevelController _levelContoller)
		{
			// Without a level controller, Init returns early and Update stays inert.
			if(null == _levelContoller)
			{
				return;
			}
			m_levelController = _levelContoller;
			m_objInputControllerP1 = GameObject.Find ("RalletecInputControllerPlayer1").GetComponent<RalletecInputControllerPlayer1> ();
			m_objInputControllerP2 = GameObject.Find ("RalletecInputControllerPlayer2").GetComponent<RalletecInputControllerPlayer2> ();
			m_p1Control = m_levelController.P1Controller.gameObject.GetComponent<ControlsScript> ();
			m_p2Control = m_levelController.P2Controller.gameObject.GetComponent <ControlsScript>();
			if(m_optimalSepration == -1)
			{
				m_fTargetSeparation = m_p2Control.myInfo.physics.AvgHitReach + m_p1Control.myInfo.physics.AvgHitReach ;
			}
			else
			{
				m_fTargetSeparation = m_optimalSepration ;
			}

			if(null != m_autoMotionData)
			{
				// Each offset is looked up for this zombie against its opponent; a missing pair
				// gives 0, replacing the default of 0.2.
				m_separationOffsetP1 = m_autoMotionData.GetSeperationValueForZombie(m_levelController.P1Controller.MyZombieConfig.MyZombie.Key, m_levelController.P2Controller.MyZombieConfig.MyZombie.Key);
				m_separationOffsetP2 = m_autoMotionData.GetSeperationValueForZombie(m_levelController.P2Controller.MyZombieConfig.MyZombie.Key, m_levelController.P1Controller.MyZombieConfig.MyZombie.Key);
			}
			// Both fields end up referring to the same list object: an empty player list takes the
			// AI list, otherwise the AI field takes the player list.
			if(m_useSameStatesForBoth)
			{
				if(m_bannedPlayerStates.Count == 0)
				{
					m_bannedPlayerStates = m_bannedAIStates;
				}
				else
				{
					m_bannedAIStates = m_bannedPlayerStates;
				}
			}
			m_isInitialized = true;
		}
		// Update is called once per frame
		void Update()
		{
			if(!m_isInitialized)
			{
				return;
			}
			if (IdleSet) {
				WaitForIdleTimerExpiry ();
			} else {
				// One threshold is checked every frame with no margin, so both fighters start and
				// stop together.
				if(IsFarAway ())
				{
					MovePlayer();
					MoveAI();
				}
				else
				{
					StopAI();
					StopPlayer();
				}
			}
		}
		
		void OnDestroy()
		{
			m_objInputControllerP1 = null;
			m_p1Control = null;
			m_p2Control = null;
		}
		
		public bool IdleSet
		{
			get { return m_bIsIdleSet; }
			set
			{
				m_bIsIdleSet = value;
				if (m_bIsIdleSet)
				{
					m_fIdleSetTimeStamp = Time.time;
					m_fIdleWaitTimer = fMeanIdleWaitDuration + UnityEngine.Random.Range(-fMeanIdleWaitDuration / 4, fMeanIdleWaitDuration / 4);                    
				}
			}
		}
		
		void WaitForIdleTimerExpiry()
		{
			if (m_fIdleWaitTimer > 0)
			{
				m_fIdleWaitTimer -= Time.deltaTime;
				return;
			}
			IdleSet = false;
		}
		
		/// <summary>
		/// Same 3D distance check as the older component: presses forward for player 1 only above
		/// the target, while player 1 walks or idles and player 2 is not knocked down.
		/// </summary>
		void CheckSeparationAndMovePlayer1()
		{
			if (m_p1trans == null)
				m_p1trans = m_p1Control.transform.GetChild(0);
			
			if (m_p2trans == null)
				m_p2trans = m_p2Control.transform.GetChild(0);
			
			m_fSeparation = Vector3.Distance(m_p1trans.position, m_p2trans.position);
			
			if (m_p1Control.IsInMovement() || m_p1Control.IsInIdle())
			{
				if (!m_p2Control.IsInKnockDownReaction())
				{
					if (m_fSeparation > m_fTargetSeparation)
					{
						m_objInputControllerP1.OnPlayerMoveForwardInput(true);
						m_objInputControllerP1.OnPlayerMoveBackwardInput(false);
					}
					else
					{
						m_objInputControllerP1.OnPlayerMoveForwardInput(false);
						m_objInputControllerP1.OnPlayerMoveBackwardInput(false);
					}
				}
			}
		}
		#region NewCode
		public bool IsFarAway()
		{
			if (m_p1trans == null)
				m_p1trans = m_p1Control.transform.GetChild(0);
			
			if (m_p2trans == null)
				m_p2trans = m_p2Control.transform.GetChild(0);
			
			// Distance is measured along x only, with each fighter's offset pushed toward the
			// other: p1 at -2, p2 at 2 and both offsets 0.2 give |-1.8 - 1.8| = 3.6, which is far
			// away against a target of 3.
			m_fSeparation = Mathf.Abs(m_p1trans.position.x + m_separationOffsetP1 - (m_p2trans.position.x - m_separationOffsetP2));
			if (m_fSeparation > m_fTargetSeparation)
			{
				return true;
			}
			return false;
		}
		
		private bool CanPlayer1Move()
		{
			// Both this check and CanAIMove hold their fighter back whenever the AI brain reports
			// an action.
			if(!m_levelController.AIBrain.IsAIInAction())
			{
				return true;
			}
			return false;
		}
		
		private bool CanAIMove()
		{
			if(!m_levelController.AIBrain.IsAIInAction())
			{
				return true;
			}
			return false;
		}
		private bool ShouldPlayerMove()
		{
			// Counts calls and returns true once every m_moveFrameAdvantage + 1 calls; with 2, the
			// pattern is false, false, true.
			if(m_moveCount >= m_moveFrameAdvantage)
			{
				m_moveCount = 0;
				return true;
			}
			m_moveCount ++;
			return false;
		}
		
		private void MovePlayer()
		{
			m_isPlayer2Moving = true;
			m_objInputControllerP1.OnPlayerMoveForwardInput(true);
		}
		
		private void MoveAI()
		{
			m_isPlayer1Moving = true;
			m_objInputControllerP2.OnAIMoveFwd();
		}
		private void StopPlayer()
		{
			m_objInputControllerP1.OnPlayerMoveForwardInput(false);
			m_isPlayer1Moving = false;
		}
		
		private void StopAI()
		{
			if(!m_isPlayer2Moving)
			{
				return;
			}
			m_objInputControllerP2.OnAIIdle();
			m_isPlayer2Moving = false;
		}
		
		public bool IsPlayerWalking(Player _type)
		{
			// Player1 reads one flag, and any other value reads the player 2 flag.
			if (_type == Player.Player1) {
				return m_isPlayer1Moving;
			} else {
				return m_isPlayer2Moving;
			}
		}
		
		public float DistanceBetweenPlayers()
		{
			return 0;
		}
		public bool CanPlayerWalk()
		{
			return false;
		}
		#endregion
	}
}
