// Stand-in for the NGUI UI package: UIScrollView, the dragged content of a clipped UIPanel on the
// same object. Nothing is dragged here; it can be put back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    /// <summary>Stops any spring and moves the panel back to where it was before any scrolling,
    /// which is where its clip offset is zero.</summary>
    public void ResetPosition()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        UIPanel p = panel;
        if (p != null) p.MoveBy(new Vector3(p.clipOffset.x, p.clipOffset.y, 0f));
    }
}
