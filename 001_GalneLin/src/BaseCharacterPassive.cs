/// <summary>
/// A zombie's passive ability as it takes part in a fight, built from its PassiveData. The
/// character updates it every frame; this base has no effect of its own over time.
/// </summary>
[System.Serializable]
public class BaseCharacterPassive
{
    private PassiveData m_data;

    public BaseCharacterPassive(PassiveData a_data)
    {
        m_data = a_data;
    }

    public ePassiveType PassiveType
    {
        get { return m_data.PassiveType; }
    }

    public virtual void Update()
    {
    }
}
