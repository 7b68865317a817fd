using UnityEngine;

/// <summary>
/// One special move's button on the lab zombie screen: its look follows its state (locked,
/// unlocked, highlighted), its pips show the upgrade levels bought, and a click reports its id.
/// </summary>
public class LabSpecialStructure : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private LabZombieSpecialHandler.eSpecialsID m_spId;
    [SerializeField]
    private UISprite m_buttonSprite;
    [SerializeField]
    private Color m_normalColor = Color.white;
    [SerializeField]
    private Color m_lockedColor = Color.grey;
    [SerializeField]
    private Color m_highlightColor = Color.white;
    /// <summary>
    /// One pip per upgrade level above the one the zombie starts with.
    /// </summary>
    [SerializeField]
    private UISprite[] m_levelPips = new UISprite[0];

    private LabZombieSpecialHandler.eSpecialStates m_spState;
    private MyDelegates.DelegateVoidSingleParam<LabZombieSpecialHandler.eSpecialsID> m_onClick;

    /// <summary>
    /// The state only; SetButtonState or SetHighlightButton shows it.
    /// </summary>
    public LabZombieSpecialHandler.eSpecialStates SpState
    {
        get { return m_spState; }
        set { m_spState = value; }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// A click on the button calls a_onClick with this special's id, in place of any earlier one.
    /// </summary>
    public void RegisterDelegate(MyDelegates.DelegateVoidSingleParam<LabZombieSpecialHandler.eSpecialsID> a_onClick)
    {
        m_onClick = a_onClick;
        UIEventListener.Get(gameObject).onClick = OnClicked;
    }

    /// <summary>
    /// The unlocked look (true) or the locked one.
    /// </summary>
    public void SetButtonState(bool a_isUnlocked)
    {
        m_buttonSprite.color = a_isUnlocked ? m_normalColor : m_lockedColor;
    }

    public void SetHighlightButton()
    {
        m_buttonSprite.color = m_highlightColor;
    }

    /// <summary>
    /// Lights the pips of the levels bought: a_currentIndex minus a_defaultIndex of them.
    /// </summary>
    public void SetSpBar(int a_currentIndex, int a_defaultIndex)
    {
        int levelsBought = a_currentIndex - a_defaultIndex;
        for (int i = 0; i < m_levelPips.Length; i++)
        {
            m_levelPips[i].enabled = i < levelsBought;
        }
    }
    #endregion

    #region PRIVATE_METHODS
    private void OnClicked(GameObject a_obj)
    {
        if (m_onClick != null)
        {
            m_onClick(m_spId);
        }
    }
    #endregion
}
