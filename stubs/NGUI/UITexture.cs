// Stand-in for the NGUI UI package: UITexture, a widget showing a whole texture; it holds the texture.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] private Texture m_texture;

    public Texture mainTexture { get { return m_texture; } set { m_texture = value; } }

    /// <summary>Takes the texture's size, then does what every widget does.</summary>
    public override void MakePixelPerfect()
    {
        if (m_texture != null && m_texture.width > 0 && m_texture.height > 0) SetDimensions(m_texture.width, m_texture.height);
        base.MakePixelPerfect();
    }
}
