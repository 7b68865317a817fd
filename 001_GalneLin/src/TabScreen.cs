using UnityEngine;

/// <summary>
/// The screen shown under a tab: toggled on it is shown, toggled off it is hidden.
/// </summary>
public class TabScreen : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private bool m_toggled;

    public bool Toggled
    {
        get { return m_toggled; }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Flips the screen between shown and hidden.
    /// </summary>
    public void Toggle()
    {
        m_toggled = !m_toggled;
        gameObject.SetActive(m_toggled);
    }
    #endregion
}
