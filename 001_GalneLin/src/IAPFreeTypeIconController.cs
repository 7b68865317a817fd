using UnityEngine;

/// <summary>
/// The icon of a free store card (a reward for a video, a share and the like).
/// </summary>
public class IAPFreeTypeIconController : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private UISprite m_icon;

    public bool FreeVisibility
    {
        set { gameObject.SetActive(value); }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Shows the icon with the product's sprite.
    /// </summary>
    public void SetFreeTypeCard(UFZStroeProduct a_product)
    {
        FreeVisibility = true;
        m_icon.spriteName = a_product.m_spriteName;
    }
    #endregion
}
