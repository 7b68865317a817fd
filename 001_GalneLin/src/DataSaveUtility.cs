using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's save layer: a key/value store kept in memory. WriteAllData and WriteAllDataToFile
/// write it as JSON into the persistent data folder, and it is read back from there when first
/// used. CustomPrefs are the few values kept in the engine's PlayerPrefs instead, which
/// SaveAllPrefs commits.
/// </summary>
public class DataSaveUtility
{
    #region class_members
    private const string DATA_FILE_NAME = "GameData.json";

    private static DataSaveUtility m_instance;
    private static Prefs m_customPrefs = new Prefs();

    private Dictionary<string, string> m_data;
    private string m_dataFilePath;
    #endregion

    #region class_properties
    public static DataSaveUtility Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new DataSaveUtility();
            return m_instance;
        }
    }

    public static Prefs CustomPrefs { get { return m_customPrefs; } }
    #endregion

    private DataSaveUtility()
    {
        m_dataFilePath = Path.Combine(Application.persistentDataPath, DATA_FILE_NAME);
        m_data = File.Exists(m_dataFilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(m_dataFilePath))
            : new Dictionary<string, string>();
    }

    #region GET_SET
    public bool GetBool(string a_key, bool a_default = false)
    {
        string value;
        return m_data.TryGetValue(a_key, out value) ? value == "1" : a_default;
    }

    public void SetBool(string a_key, bool a_value)
    {
        m_data[a_key] = a_value ? "1" : "0";
    }

    public int GetInt(string a_key, int a_default = 0)
    {
        string value;
        int result;
        return m_data.TryGetValue(a_key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : a_default;
    }

    public void SetInt(string a_key, int a_value)
    {
        m_data[a_key] = a_value.ToString(CultureInfo.InvariantCulture);
    }

    public string GetString(string a_key, string a_default = "")
    {
        string value;
        return m_data.TryGetValue(a_key, out value) ? value : a_default;
    }

    public void SetString(string a_key, string a_value)
    {
        m_data[a_key] = a_value;
    }

    public void DeletePrefKey(string a_key)
    {
        m_data.Remove(a_key);
    }
    #endregion

    #region SAVING
    /// <summary>Writes every value to the data file.</summary>
    public void WriteAllData()
    {
        WriteAllDataToFile();
    }

    /// <summary>Commits the custom prefs to the engine's PlayerPrefs file.</summary>
    public void SaveAllPrefs()
    {
        PlayerPrefs.Save();
    }

    public void WriteAllDataToFile()
    {
        File.WriteAllText(m_dataFilePath, JsonSerializer.Serialize(m_data));
    }
    #endregion

    /// <summary>
    /// The values kept in PlayerPrefs rather than in the data file.
    /// </summary>
    public class Prefs
    {
        public int GetInt(string a_key)
        {
            return PlayerPrefs.GetInt(a_key);
        }

        public void SetInt(string a_key, int a_value)
        {
            PlayerPrefs.SetInt(a_key, a_value);
        }
    }
}
