using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tips, as localisation keys grouped by where they are shown (loading, store tabs,
/// boosts). Initialize reads them from the tips list: a row is the tip type and the tip's key;
/// '#' starts a comment row. Every type has a list, empty when it has no tips.
/// </summary>
public class TipsSystem
{
    #region class_members
    private const string TIPS_PATH = "Tips/Tips";
    private const char COMMENT_MARK = '#';

    private Dictionary<eTipType, List<string>> m_tipsCollection;
    #endregion

    #region class_properties
    public Dictionary<eTipType, List<string>> TipsCollection { get { return m_tipsCollection; } }
    #endregion

    public TipsSystem()
    {
        m_tipsCollection = new Dictionary<eTipType, List<string>>();
    }

    public void Initialize()
    {
        m_tipsCollection.Clear();
        for (int i = 0; i < (int)eTipType.MAX; i++)
        {
            m_tipsCollection.Add((eTipType)i, new List<string>());
        }

        TextAsset tips = Resources.Load(TIPS_PATH, typeof(TextAsset)) as TextAsset;
        if (tips == null)
        {
            Debug.LogError("TipsSystem : tips list " + TIPS_PATH + " is not loaded");
            return;
        }

        foreach (string line in tips.text.Split('\n'))
        {
            string row = line.Trim();
            if (row.Length == 0 || row[0] == COMMENT_MARK)
            {
                continue;
            }

            string[] fields = row.Split(',');
            eTipType type = Utility.ParseEnum<eTipType>(eTipType.MAX, fields[0]);
            if (type == eTipType.MAX || fields.Length < 2)
            {
                Debug.LogError("TipsSystem : bad tip row " + row);
                continue;
            }
            m_tipsCollection[type].Add(fields[1].Trim());
        }
    }

    /// <summary>
    /// One of the tips of that type, picked at random; "" when the type has none.
    /// </summary>
    public string GetTip(eTipType a_tipType)
    {
        List<string> tips = m_tipsCollection[a_tipType];
        if (tips.Count == 0)
        {
            return string.Empty;
        }
        return tips[Random.Range(0, tips.Count)];
    }
}
