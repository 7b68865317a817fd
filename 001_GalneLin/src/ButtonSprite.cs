using UnityEngine;

/// <summary>
/// The background sprite of a list button: its normal look, an "active" look for a row that can
/// be claimed, or hidden.
/// </summary>
public class ButtonSprite : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private UISprite m_sprite;
    [SerializeField]
    private string m_normalSpriteName;
    [SerializeField]
    private string m_activeSpriteName;
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Back to the normal sprite.
    /// </summary>
    public void Reset()
    {
        m_sprite.spriteName = m_normalSpriteName;
    }

    /// <summary>
    /// Shows the sprite with its active look.
    /// </summary>
    public void SetActiveSprite()
    {
        m_sprite.gameObject.SetActive(true);
        m_sprite.spriteName = m_activeSpriteName;
    }

    /// <summary>
    /// Shows or hides the sprite.
    /// </summary>
    public void SpriteActive(bool a_isActive)
    {
        m_sprite.gameObject.SetActive(a_isActive);
    }
    #endregion
}
