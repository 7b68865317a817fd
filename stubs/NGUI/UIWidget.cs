// Stand-in for the NGUI UI package: UIWidget, the base of every drawn element. It draws nothing and
// holds its colour, depth and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private Color m_color = Color.white;
    [SerializeField] private int m_depth;
    [SerializeField] private int m_width = 100;
    [SerializeField] private int m_height = 100;

    public Color color { get { return m_color; } set { m_color = value; } }

    public float alpha
    {
        get { return m_color.a; }
        set { Color c = m_color; c.a = value; m_color = c; }
    }

    public int depth { get { return m_depth; } set { m_depth = value; } }
    public int width { get { return m_width; } set { m_width = Mathf.Max(value, 0); } }
    public int height { get { return m_height; } set { m_height = Mathf.Max(value, 0); } }
    public Vector2 localSize { get { return new Vector2(m_width, m_height); } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Gives the widget its native size (kept as it is here, where nothing has one) at
    /// unit scale, on whole-pixel coordinates.</summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        Vector3 s = t.localScale;
        t.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }
}
