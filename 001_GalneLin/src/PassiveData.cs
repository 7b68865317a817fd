/// <summary>
/// One passive ability (or immunity) of a zombie or an equipment as its asset holds it.
/// </summary>
[System.Serializable]
public class PassiveData
{
    public ePassiveType m_passiveType = ePassiveType.NONE;
    public string m_passiveDesc;

    public ePassiveType PassiveType
    {
        get { return m_passiveType; }
    }

    /// <summary>
    /// Text key of the description shown in the lab.
    /// </summary>
    public string PassiveDesc
    {
        get { return m_passiveDesc; }
    }
}
