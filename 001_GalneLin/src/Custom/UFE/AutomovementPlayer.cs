/*
 * Walks player 1 toward player 2 by pressing forward on player 1's input controller until they are
 * within half their round-start spacing. Each frame it either counts down an idle pause set
 * through IdleSet, or checks the distance and presses or releases forward.
 */
using UnityEngine;

namespace Custom.UFE
{
	public class AutoMovementPlayer : MonoBehaviour
	{
		private float m_fSeparationAtRoundStart;
		private float m_fTargetSeparation;
        private float m_fIdleWaitTimer;
        private float m_fIdleSetTimeStamp;
		private RalletecInputControllerPlayer1 m_objInputControllerP1;
		private bool m_bIsIdleSet;
        private float fMeanIdleWaitDuration = 0.5f;
        Transform m_p1trans;
        Transform m_p2trans;
        ControlsScript m_p1Control;
        ControlsScript m_p2Control;

        float m_fSeparation;
		// Use this for initialization
		void Start()
		{
            // The component disables itself on start, so Update runs only once it is enabled
            // again.
            enabled = false;
            m_objInputControllerP1 = GameObject.Find("RalletecInputControllerPlayer1").GetComponent<RalletecInputControllerPlayer1>();
            m_p1Control = GameObject.Find("Player1").GetComponent<ControlsScript>();
            m_p2Control = GameObject.Find("Player2").GetComponent<ControlsScript>();
            // The target is half the configured start gap; p1 at -4 and p2 at 4 give a gap of 8
            // and a target of 4.
            m_fSeparationAtRoundStart = global::UFE.config.roundOptions.p2XPosition - global::UFE.config.roundOptions.p1XPosition;
			m_fTargetSeparation = m_fSeparationAtRoundStart / 2;
		}

        // Update is called once per frame
        void Update()
        {

            if (IdleSet)
            {
                WaitForIdleTimerExpiry();
            }
            else
            {
                CheckSeparationAndMovePlayer1();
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
                    // The pause is 0.5 s give or take a quarter, so 0.375 to 0.625 s; setting the
                    // property to false only stores the flag.
                    m_fIdleWaitTimer = fMeanIdleWaitDuration + Random.Range(-fMeanIdleWaitDuration / 4, fMeanIdleWaitDuration / 4);                    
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
        
        void CheckSeparationAndMovePlayer1()
        {
            // Positions come from the first child of each fighter and are cached on first use.
            if (m_p1trans == null)
                m_p1trans = m_p1Control.transform.GetChild(0);

            if (m_p2trans == null)
            m_p2trans = m_p2Control.transform.GetChild(0);

            m_fSeparation = Vector3.Distance(m_p1trans.position, m_p2trans.position); 

            // Inputs change only while player 1 walks or stands and player 2 is not knocked down;
            // otherwise the last input stays pressed.
            if (m_p1Control.IsInMovement() || m_p1Control.IsInIdle())
            {
                if (!m_p2Control.IsInKnockDownReaction())
                {
                    // Farther than the target presses forward; otherwise both directions are
                    // released, and backward is never pressed.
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
	}
}
