using System.Collections.Generic;

/// <summary>
/// One element of an XML file read into a tree: its name, its text value with the value's type
/// when it is a leaf, and its children otherwise.
/// </summary>
public class NodeObject
{
    #region Attributes

    public List<NodeObject> m_childNodes;

    private string m_key;
    private NodeClass.eType m_type;
    private string m_value;

    #endregion

    #region Initialization

    public NodeObject()
    {
        m_childNodes = new List<NodeObject>();
        m_type = NodeClass.eType.NONE;
    }

    #endregion

    #region Properties

    public string Key
    {
        get { return m_key; }
        set { m_key = value; }
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Keeps the element's text as it is, with the type it is to be read as.
    /// </summary>
    public void SetValue(NodeClass.eType a_type, string a_value)
    {
        m_type = a_type;
        m_value = a_value;
    }

    #endregion
}
