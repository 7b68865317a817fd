using System.Collections.Generic;
using GalneLin;
using UnityEngine;

/// <summary>
/// The store suggestions offered after a fight. InitializeSuggestionSystem reads them from the
/// suggestions list, in order of priority: a row is the id, title key, message key, store
/// destination and condition (SuggestionInfo.eCondition), comma-separated; '#' starts a comment
/// row. The first suggestion whose condition holds is the one made.
/// </summary>
public class SuggestionSystemManager
{
    #region class_members
    private const string SUGGESTIONS_PATH = "Suggestions/Suggestions";
    private const char COMMENT_MARK = '#';

    private List<SuggestionInfo> m_suggestions;
    #endregion

    public SuggestionSystemManager()
    {
        m_suggestions = new List<SuggestionInfo>();
    }

    public void InitializeSuggestionSystem()
    {
        m_suggestions.Clear();

        TextAsset suggestions = Resources.Load(SUGGESTIONS_PATH, typeof(TextAsset)) as TextAsset;
        if (suggestions == null)
        {
            Debug.LogError("SuggestionSystemManager : suggestions list " + SUGGESTIONS_PATH + " is not loaded");
            return;
        }

        foreach (string line in suggestions.text.Split('\n'))
        {
            string row = line.Trim();
            if (row.Length == 0 || row[0] == COMMENT_MARK)
            {
                continue;
            }

            string[] f = row.Split(',');
            if (f.Length < 5)
            {
                Debug.LogError("SuggestionSystemManager : bad suggestion row " + row);
                continue;
            }
            m_suggestions.Add(new SuggestionInfo(
                Utility.ParseEnum<eSuggestionID>(eSuggestionID.MAX, f[0]),
                Utility.ParseEnum<eSuggMsgTitleKey>(eSuggMsgTitleKey.KEY_TXT_SUGG_TITLE_NONE, f[1]),
                Utility.ParseEnum<eSuggSysMsgKey>(eSuggSysMsgKey.KEY_TXT_SUGG_MSG_NONE, f[2]),
                Utility.ParseEnum<eTakeToStore>(eTakeToStore.NONE_SPECIFIC, f[3]),
                Utility.ParseEnum<SuggestionInfo.eCondition>(SuggestionInfo.eCondition.MAX, f[4])));
        }
    }

    /// <summary>
    /// The first suggestion whose condition holds now, or null when there is none.
    /// </summary>
    public SuggestionInfo GetFirstMatchingSuggestion()
    {
        for (int i = 0; i < m_suggestions.Count; i++)
        {
            if (IsConditionMet(m_suggestions[i].Condition))
            {
                return m_suggestions[i];
            }
        }
        return null;
    }

    private bool IsConditionMet(SuggestionInfo.eCondition a_condition)
    {
        GameManager gameManager = GameManager.Instance;
        switch (a_condition)
        {
            case SuggestionInfo.eCondition.WEAPON_NEEDED:
                return gameManager.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyWeapon == null;
            case SuggestionInfo.eCondition.ARMOR_NEEDED:
                return gameManager.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyArmor == null;
            case SuggestionInfo.eCondition.FIGHT_LOST:
                return !gameManager.ScoreMgr.IsWin;
            default:
                return false;
        }
    }
}
