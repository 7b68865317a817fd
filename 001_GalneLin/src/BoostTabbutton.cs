/*
 * Shows a boost on a tab button by holding the boost, setting its icon, and switching between a
 * count view with label and a tick-mark view, with an optional tinted glow.
 */
using UnityEngine;

public class BoostTabbutton : TabButton
{
    private BoostBase m_boost;

    [SerializeField]
    public UISprite m_boostSprite;

    [SerializeField]
    private GameObject m_boostCnt;

    [SerializeField]
    private float m_boostPointerAngle;

    [SerializeField]
    private UISprite m_boostGlowSpr;

    [SerializeField]
    private UISprite m_boostTickMark;

    public BoostBase Boost
    {
        get { return m_boost; }
        set { m_boost = value; }
    }

    public string BoostSprite
    {
        set { m_boostSprite.spriteName = value; }
    }

    public bool EnableBoostCnt
    {
        // Count and label follow the value, but the tick mark is always hidden.
        set
        {
            this.m_boostCnt.SetActive(value);
            m_boostTickMark.gameObject.SetActive(false);
            m_TabLable.gameObject.SetActive(value);
        }
    }

    public bool EnableBoostTickMark
    {
        // The label is always hidden here; whichever of these two setters runs last decides what
        // shows.
        set
        {
            this.m_boostCnt.SetActive(value);
            m_boostTickMark.gameObject.SetActive(value);
            m_TabLable.gameObject.SetActive(false);
        }
    }

    public float BoostPointerAngle
    {
        get { return m_boostPointerAngle; }
    }

    public void SetBoostGlowInActive()
    {
        m_boostGlowSpr.gameObject.SetActive(false);
    }

    public Color32 GlowBgColor
    {
        // Setting a colour also shows the glow; SetBoostGlowInActive hides it again.
        set
        {
            m_boostGlowSpr.gameObject.SetActive(true);
            m_boostGlowSpr.color = value;
        }
    }

}
