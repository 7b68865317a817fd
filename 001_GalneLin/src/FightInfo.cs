using UnityEngine;

/// <summary>
/// A fight's icon on the league map. A FightContainer spawns it from the prefab of the wanted icon
/// type; the league screen then gives it its fight. It shows whether the fight is locked and the
/// stars won, and reports a tap to the league screen.
/// </summary>
public class FightInfo : MonoBehaviour
{
    #region SerializedFields
    [SerializeField]
    private eIconType m_fightIconType = eIconType.NONE;

    [SerializeField]
    private GameObject m_lockIcon;

    [SerializeField]
    private UILabel m_starsLabel;
    #endregion

    private FightModeBase m_fight;

    private MyDelegates.DelegateVoidSingleParam<FightInfo> m_onFightClicked;

    #region Properties
    public eIconType MyFightIconType
    {
        get { return m_fightIconType; }
    }

    public FightModeBase Fight
    {
        get { return m_fight; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Keeps one tap callback; a new call replaces the previous one.
    /// </summary>
    public void SetFight(FightModeBase a_fight, MyDelegates.DelegateVoidSingleParam<FightInfo> a_onFightClicked)
    {
        m_fight = a_fight;
        m_onFightClicked = a_onFightClicked;
        UIEventListener.Get(gameObject).onClick = OnFightClicked;
        PopulateFight();
    }

    /// <summary>
    /// Shows the fight's current lock state and stars, for example 2/4.
    /// </summary>
    public void PopulateFight()
    {
        m_lockIcon.SetActive(m_fight.IsLocked);
        m_starsLabel.text = m_fight.GetStarsCollected() + "/" + m_fight.TotalStars;
    }

    /// <summary>
    /// Run by name from the league unlock animation when this fight's turn comes, so the icon
    /// appears with its fight's state.
    /// </summary>
    public void PopulateFightOnAnim()
    {
        gameObject.SetActive(true);
        PopulateFight();
    }

    private void OnFightClicked(GameObject a_clickedObject)
    {
        if (m_onFightClicked != null)
        {
            m_onFightClicked(this);
        }
    }

    private void OnDestroy()
    {
        m_onFightClicked = null;
    }
    #endregion
}
