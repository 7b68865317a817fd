// Stand-in for the NGUI UI package: UIPanel, the root that draws its widgets, clipped to a region.
// Nothing is drawn; it holds its alpha and its clip region and offset, which scrolling moves.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] private float m_alpha = 1f;
    [SerializeField] private Vector4 m_clipRegion;
    [SerializeField] private Vector2 m_clipOffset;

    public float alpha { get { return m_alpha; } set { m_alpha = Mathf.Clamp01(value); } }

    /// <summary>The clipped area in the panel's space: centre (x, y) and size (z, w), as a scene sets it.</summary>
    public Vector4 baseClipRegion { get { return m_clipRegion; } set { m_clipRegion = value; } }

    /// <summary>How far the clipped area has been moved; scrolling moves the panel one way and this
    /// the other, so the view stays put on screen.</summary>
    public Vector2 clipOffset { get { return m_clipOffset; } set { m_clipOffset = value; } }

    /// <summary>Rebuilds what the panel draws; nothing is drawn here.</summary>
    public void Refresh()
    {
    }

    /// <summary>Moves the panel by the offset and its clipped area back by as much.</summary>
    internal void MoveBy(Vector3 offset)
    {
        transform.localPosition = transform.localPosition + offset;
        m_clipOffset = new Vector2(m_clipOffset.x - offset.x, m_clipOffset.y - offset.y);
    }
}
