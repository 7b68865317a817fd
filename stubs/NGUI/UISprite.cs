// Stand-in for the NGUI UI package: UISprite, a widget showing one sprite of an atlas; it holds the
// atlas, the sprite name and the fill.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] private UIAtlas m_atlas;
    [SerializeField] private string m_spriteName = "";
    [SerializeField] private float m_fillAmount = 1f;
    [SerializeField] private bool m_invert;

    public UIAtlas atlas { get { return m_atlas; } set { m_atlas = value; } }
    public string spriteName { get { return m_spriteName; } set { m_spriteName = value ?? ""; } }
    public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
    public bool invert { get { return m_invert; } set { m_invert = value; } }
}
