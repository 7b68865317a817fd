using UnityEngine;

/// <summary>
/// The swipe hint of the in-game tutorial: shows the arrow of the asked direction and plays its
/// animation set; IsFinish turns true once the arrow has played through.
/// </summary>
public class SwipArrow : MonoBehaviour
{
    #region PROPERTIES
    /// <summary>
    /// One arrow per SWIP_ARROW_DIRCTION value (by its number); directions without an arrow are
    /// left empty.
    /// </summary>
    [SerializeField]
    private PlayAnimationSet[] m_arrows = new PlayAnimationSet[0];

    private PlayAnimationSet m_currentArrow;
    private bool m_IsFinish;

    public bool IsFinish
    {
        get { return m_IsFinish; }
    }
    #endregion

    #region UNITY_METHODS
    private void Update()
    {
        if (m_currentArrow != null && m_currentArrow.ISFinish)
        {
            m_IsFinish = true;
            m_currentArrow = null;
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Hides every arrow and clears IsFinish.
    /// </summary>
    public void OnReset()
    {
        for (int i = 0; i < m_arrows.Length; i++)
        {
            if (m_arrows[i] != null)
            {
                m_arrows[i].OnReset();
                m_arrows[i].gameObject.SetActive(false);
            }
        }
        m_currentArrow = null;
        m_IsFinish = false;
    }

    /// <summary>
    /// Shows and plays the arrow of a_direction.
    /// </summary>
    public void SetState(SWIP_ARROW_DIRCTION a_direction)
    {
        OnReset();
        gameObject.SetActive(true);
        m_currentArrow = m_arrows[(int)a_direction];
        m_currentArrow.gameObject.SetActive(true);
        m_currentArrow.ISPlayStart = true;
    }
    #endregion
}
