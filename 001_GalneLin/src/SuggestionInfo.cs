/// <summary>
/// One store suggestion: its id, title and message keys, where in the store it leads, and the
/// condition under which it is made.
/// </summary>
public class SuggestionInfo
{
    /// <summary>
    /// When a suggestion is made: the player's zombie has no weapon, has no armour, or the fight
    /// was lost.
    /// </summary>
    public enum eCondition
    {
        WEAPON_NEEDED,
        ARMOR_NEEDED,
        FIGHT_LOST,
        MAX
    }

    private eSuggestionID m_id;
    private eSuggMsgTitleKey m_titleKey;
    private eSuggSysMsgKey m_messageKey;
    private eTakeToStore m_takeToStore;
    private eCondition m_condition;

    public SuggestionInfo(eSuggestionID a_id, eSuggMsgTitleKey a_titleKey, eSuggSysMsgKey a_messageKey, eTakeToStore a_takeToStore, eCondition a_condition)
    {
        m_id = a_id;
        m_titleKey = a_titleKey;
        m_messageKey = a_messageKey;
        m_takeToStore = a_takeToStore;
        m_condition = a_condition;
    }

    public eCondition Condition { get { return m_condition; } }
}
