using UnityEngine;

/// <summary>
/// The menu top bar's buttons, switched off together on the screens that must not be left
/// through them.
/// </summary>
public class HudTabControl : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private HudTabButton[] m_hudButtons = new HudTabButton[0];
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Greys the buttons out and stops their touches (true), or gives them back.
    /// </summary>
    public void DisableHudSetting(bool a_isDisabled)
    {
        for (int i = 0; i < m_hudButtons.Length; i++)
        {
            BoxCollider collider = m_hudButtons[i].GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.enabled = !a_isDisabled;
            }
            m_hudButtons[i].SetDisableColor(a_isDisabled);
        }
    }
    #endregion
}
