using UnityEngine;

namespace GalneLin
{
    /// <summary>
    /// Base of the two fighters' HUDs (PlayerHUDManager, AIHudManager). It is a plain object that
    /// IngameHUDController builds and updates every frame: it draws the health bar, the three
    /// special-move gauges sent by the GaugeManager, and looks after the buttons' colliders.
    /// </summary>
    public abstract class IngameHUD
    {
        #region RUNTIME_VARIABLE_DECLARATIONS

        protected LevelController m_levelController;
        protected SP_Button m_sp;
        protected Boost_Button m_Boost;
        protected string m_IconPath;

        protected Collider m_sp1Collider;
        protected Collider m_sp2Collider;
        protected Collider m_sp3Collider;

        /// <summary>
        /// Health bar fractions (0..1): the one asked for and the one on screen.
        /// </summary>
        private float m_targetHealth = 1.0f;
        private float m_shownHealth = 1.0f;

        /// <summary>
        /// Gauge fills (0..1) asked for by the GaugeManager, one per special.
        /// </summary>
        private float[] m_targetSP = new float[3];

        /// <summary>
        /// Fraction of the bar a gradual change covers per second of real time.
        /// </summary>
        private const float m_fillSpeed = 1.0f;

        #endregion RUNTIME_VARIABLE_DECLARATIONS

        #region PUBLIC_METHODS

        /// <summary>
        /// Called every frame by IngameHUDController: moves the bars toward their targets.
        /// </summary>
        public virtual void OnUpdate()
        {
            float step = m_fillSpeed * Time.unscaledDeltaTime;
            if (m_shownHealth != m_targetHealth)
            {
                m_shownHealth = Mathf.MoveTowards(m_shownHealth, m_targetHealth, step);
                ShowHealth();
            }

            UISprite[] fills = GetSPFills();
            for (int i = 0; i < fills.Length; i++)
            {
                if (fills[i].fillAmount != m_targetSP[i])
                {
                    fills[i].fillAmount = Mathf.MoveTowards(fills[i].fillAmount, m_targetSP[i], step);
                }
            }
        }

        /// <summary>
        /// Shows the health as a fraction of the maximum (0..1), at once or over a few frames.
        /// </summary>
        public virtual void setCurrentHealth(float _health, bool _bGradual)
        {
            m_targetHealth = Mathf.Clamp01(_health);
            if (!_bGradual)
            {
                m_shownHealth = m_targetHealth;
                ShowHealth();
            }
        }

        /// <summary>
        /// Back to the start of a fight: full health, empty gauges.
        /// </summary>
        public void Reset()
        {
            m_targetHealth = 1.0f;
            m_shownHealth = 1.0f;
            ShowHealth();

            UISprite[] fills = GetSPFills();
            for (int i = 0; i < fills.Length; i++)
            {
                m_targetSP[i] = 0.0f;
                fills[i].fillAmount = 0.0f;
            }
        }

        #endregion PUBLIC_METHODS

        #region PROTECTED_METHODS

        /// <summary>
        /// Receives the GaugeManager's fills (0..1 each). A rise is drawn gradually when asked; a
        /// spent gauge drops at once.
        /// </summary>
        protected void GetSP(float _sp1, float _sp2, float _sp3, bool _bGradual, bool _bSpent)
        {
            m_targetSP[0] = _sp1;
            m_targetSP[1] = _sp2;
            m_targetSP[2] = _sp3;

            UISprite[] fills = GetSPFills();
            for (int i = 0; i < fills.Length; i++)
            {
                if (!_bGradual || (_bSpent && m_targetSP[i] < fills[i].fillAmount))
                {
                    fills[i].fillAmount = m_targetSP[i];
                }
            }
        }

        /// <summary>
        /// Puts the zombie's portrait from Resources on the panel.
        /// </summary>
        protected void LoadZonbieIcon(string _resourcePath)
        {
            if (null != m_sp.m_zombieIcon)
            {
                m_sp.m_zombieIcon.mainTexture = Resources.Load(_resourcePath, typeof(Texture2D)) as Texture2D;
            }
        }

        /// <summary>
        /// Takes the special buttons' colliders and switches them off; a button takes touches only
        /// once the HUD finds its gauge full.
        /// </summary>
        protected void SetSpCollider()
        {
            m_sp1Collider = m_sp.sp_1.GetComponent<Collider>();
            m_sp2Collider = m_sp.sp_2.GetComponent<Collider>();
            m_sp3Collider = m_sp.sp_3.GetComponent<Collider>();

            if (null != m_sp1Collider)
            {
                m_sp1Collider.enabled = false;
            }
            if (null != m_sp2Collider)
            {
                m_sp2Collider.enabled = false;
            }
            if (null != m_sp3Collider)
            {
                m_sp3Collider.enabled = false;
            }
        }

        /// <summary>
        /// Switches the boost buttons' colliders off; BoostButtonActive(true) turns a button on.
        /// </summary>
        protected void SetBoostCollider()
        {
            Collider boostCollider = m_Boost.Boost_1.Boost_GameObj.GetComponent<Collider>();
            if (null != boostCollider)
            {
                boostCollider.enabled = false;
            }

            boostCollider = m_Boost.Boost_2.Boost_GameObj.GetComponent<Collider>();
            if (null != boostCollider)
            {
                boostCollider.enabled = false;
            }
        }

        #endregion PROTECTED_METHODS

        #region PRIVATE_METHODS

        private UISprite[] GetSPFills()
        {
            return new UISprite[] { m_sp.fillSp_1, m_sp.fillSp_2, m_sp.fillSp_3 };
        }

        /// <summary>
        /// The bar's width is its full width (m_initialScale, set with the panel) times the health.
        /// </summary>
        private void ShowHealth()
        {
            m_sp.m_mainFill.width = (int)(m_sp.m_initialScale.x * m_shownHealth);
        }

        #endregion PRIVATE_METHODS
    }
}
