using UnityEngine;

/// <summary>
/// The sunshine meter of the sunshine screen: a sprite filled to the share of sunshine given.
/// </summary>
public class SunshineMeter : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private UISprite m_fillSprite;

    /// <summary>
    /// Share of the meter filled, 0 to 1.
    /// </summary>
    public float SetSunShine
    {
        set { m_fillSprite.fillAmount = value; }
    }
    #endregion
}
