using System.Collections.Generic;

/// <summary>
/// The node tree of one XML file as XMLReaderBase reads it, with a register of what type of value
/// each element name holds (filled from the "type" attributes of a feeder file; NONE when the
/// element has none).
/// </summary>
public class NodeClass
{
    #region Nested

    /// <summary>
    /// The kind of value an element holds; a feeder's "type" attribute names one of these.
    /// </summary>
    public enum eType
    {
        NONE,
        TYPE_STRING,
        TYPE_INT,
        TYPE_FLOAT,
        TYPE_BOOL
    }

    #endregion

    #region Attributes

    public NodeObject m_rootObject;

    private Dictionary<string, eType> m_keyTypes;

    #endregion

    #region Initialization

    public NodeClass()
    {
        m_keyTypes = new Dictionary<string, eType>();
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Records the type of an element name; a name met again takes the later type.
    /// </summary>
    public void StoreKeyAndType(string a_key, eType a_type)
    {
        m_keyTypes[a_key] = a_type;
    }

    /// <summary>
    /// NONE for a name that was never stored.
    /// </summary>
    public eType GetTypeForKey(string a_key)
    {
        eType l_type;
        if (m_keyTypes.TryGetValue(a_key, out l_type))
        {
            return l_type;
        }
        return eType.NONE;
    }

    #endregion
}
