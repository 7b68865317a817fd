using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tint colour of each character, by character key, read by Initialize from the tint list: a
/// row is the key and the colour's red, green, blue and alpha (0 to 255); '#' starts a comment
/// row.
/// </summary>
public class CharTintInfo
{
    #region class_members
    private const string TINT_INFO_PATH = "Tint/CharTintInfo";
    private const char COMMENT_MARK = '#';

    private Dictionary<string, Color32> m_tintCollection;
    #endregion

    public CharTintInfo()
    {
        m_tintCollection = new Dictionary<string, Color32>();
    }

    public void Initialize()
    {
        m_tintCollection.Clear();

        TextAsset tintInfo = Resources.Load(TINT_INFO_PATH, typeof(TextAsset)) as TextAsset;
        if (tintInfo == null)
        {
            Debug.LogError("CharTintInfo : tint list " + TINT_INFO_PATH + " is not loaded");
            return;
        }

        foreach (string line in tintInfo.text.Split('\n'))
        {
            string row = line.Trim();
            if (row.Length == 0 || row[0] == COMMENT_MARK)
            {
                continue;
            }

            string[] fields = row.Split(',');
            if (fields.Length < 5)
            {
                Debug.LogError("CharTintInfo : bad tint row " + row);
                continue;
            }
            m_tintCollection[fields[0].Trim()] = new Color32(
                (byte)Utility.ParseStrToInt(fields[1], 255), (byte)Utility.ParseStrToInt(fields[2], 255),
                (byte)Utility.ParseStrToInt(fields[3], 255), (byte)Utility.ParseStrToInt(fields[4], 255));
        }
    }
}
