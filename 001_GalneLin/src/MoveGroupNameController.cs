using UnityEngine;

/// <summary>
/// Using for holding card of group name.
/// </summary>
public class MoveGroupNameController : MonoBehaviour
{
    /// <summary>
    /// Holds the refrence of label moveGroupName.
    /// </summary>
    [SerializeField]
    private UILabel m_movesGroupName;

    /// <summary>
    /// This property is used to get or set the group name.
    /// </summary>
    public string MovesGroupName
    {
        get
        {
            return m_movesGroupName.text;
        }

        set
        {
            m_movesGroupName.text = value;
        }
    }

    /// <summary>
    /// This property is used to get height of of the label.
    /// </summary>
    public float Height
    {
        get
        {
            // Font size stands in for the label height in the layout maths.
            return m_movesGroupName.fontSize;
        }
    }
}
