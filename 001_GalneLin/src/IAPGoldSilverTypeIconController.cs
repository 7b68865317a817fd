using UnityEngine;

/// <summary>
/// The pack icon of a gold or silver coin card in the store.
/// </summary>
public class IAPGoldSilverTypeIconController : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private UISprite m_packIcon;

    /// <summary>
    /// Sprite name of the pack.
    /// </summary>
    public string PackIcon
    {
        set { m_packIcon.spriteName = value; }
    }

    public bool SetVisibility
    {
        set { gameObject.SetActive(value); }
    }
    #endregion
}
