/*
 * Result-screen star display. SetStarValue shows the first a_value star sprites and hides the
 * rest, and CallAnimation flags the linked PlayAnimationSet to start playing. Start resets that
 * animation unless GameManager reports ISResultFTUE.
 */
using UnityEngine;
using GalneLin;

public class StarAnimation : MonoBehaviour
{
    [SerializeField]
    private UISprite[] m_fillStar = null;

    [SerializeField]
    private PlayAnimationSet m_Animation = null;

    private bool m_isAnimationStart;
    public bool IsAnimationStart
    {
        get
        {
            return m_isAnimationStart;
        }
    }

    void Start()
    {
        m_isAnimationStart = false;
        if (!GameManager.Instance.ISResultFTUE)
        {
            m_Animation.OnReset();
        }
    }

    void OnEnable()
    {
    }

    void Update()
    {
    }

    public void CallAnimation()
    {
        m_Animation.ISPlayStart = true;
        m_isAnimationStart = true;
    }

    public void SetStarValue(int a_value)
    {
        int starValues =a_value;
        for (int i = 0; i < m_fillStar.Length; i++)
        {
            // With three sprites, 2 shows the first two and hides the third. A value of 0 or less
            // hides all, and a value above the count shows all.
            if (starValues > 0)
            {
                starValues--;
                m_fillStar[i].enabled = true;
            }
            else
            {
                m_fillStar[i].enabled = false;
            }
        }
    }
}
