using Custom.UFE;

/// <summary>
/// One move of the move list: its key, its name and description text keys, the animation that
/// plays it and the inputs (at most two; MAX for none) that trigger it.
/// </summary>
[System.Serializable]
public class BasicMove
{
    public string m_key;
    public string m_textKey;
    public string m_descText;
    public eAnimationMovesState m_animationState;
    public eBasicInput[] m_inputSequence = new eBasicInput[] { eBasicInput.MAX, eBasicInput.MAX };

    public string Key
    {
        get { return m_key; }
    }

    public string TextKey
    {
        get { return m_textKey; }
    }

    public string DescText
    {
        get { return m_descText; }
    }

    public eAnimationMovesState AnimationState
    {
        get { return m_animationState; }
    }

    public eBasicInput[] InputSequence
    {
        get { return m_inputSequence; }
    }
}
