using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows which data assets exist: for each kind (zombies, weapons, armours) the names of its asset
/// files, read by Init from the meta list. A row of the list is the kind followed by its names,
/// comma-separated; '#' starts a comment row.
/// </summary>
public class MetaInfoManager
{
    #region class_members
    private const string META_INFO_PATH = "MetaInfo/MetaInfo";
    private const char COMMENT_MARK = '#';

    private Dictionary<eMetaInfo, List<string>> m_fileNameLists;
    #endregion

    public MetaInfoManager()
    {
        m_fileNameLists = new Dictionary<eMetaInfo, List<string>>();
    }

    public void Init()
    {
        m_fileNameLists.Clear();
        for (int i = 0; i < (int)eMetaInfo.MAX; i++)
        {
            m_fileNameLists.Add((eMetaInfo)i, new List<string>());
        }

        TextAsset metaInfo = Resources.Load(META_INFO_PATH, typeof(TextAsset)) as TextAsset;
        if (metaInfo == null)
        {
            Debug.LogError("MetaInfoManager : meta list " + META_INFO_PATH + " is not loaded");
            return;
        }

        foreach (string line in metaInfo.text.Split('\n'))
        {
            string row = line.Trim();
            if (row.Length == 0 || row[0] == COMMENT_MARK)
            {
                continue;
            }

            string[] fields = row.Split(',');
            eMetaInfo kind = Utility.ParseEnum<eMetaInfo>(eMetaInfo.MAX, fields[0]);
            if (kind == eMetaInfo.MAX)
            {
                Debug.LogError("MetaInfoManager : unknown kind " + fields[0]);
                continue;
            }

            for (int i = 1; i < fields.Length; i++)
            {
                string name = fields[i].Trim();
                if (name.Length > 0)
                {
                    m_fileNameLists[kind].Add(name);
                }
            }
        }
    }

    /// <summary>
    /// The asset file names of one kind, in the order of the meta list.
    /// </summary>
    public List<string> GetFileNameList(eMetaInfo a_metaInfo)
    {
        return m_fileNameLists[a_metaInfo];
    }
}
