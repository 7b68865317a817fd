#region Using Directives

using UnityEngine;

#endregion Using Directives

#region Public Classes
/// <summary>
/// Will hold the heading text.. 
/// </summary>
public class Heading : MonoBehaviour
{
    #region Serialized Private Variables
    /// <summary>
    /// Heading Unity label
    /// </summary>
    [SerializeField]
    private UILabel m_Heading;
    #endregion Serialized Private Variables

    #region Properties
    /// <summary>
    /// Sets the heading
    /// </summary>
    public string SetHeading
    {
        set
        {
            // Write-only; the label is assumed to be assigned in the inspector or this throws.
            m_Heading.text = value;
        }
    }
    #endregion Properties
}
#endregion Public Classes
