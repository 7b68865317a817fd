// Stand-in for the NGUI UI package: UICenterOnChild, on the content of a scroll view (usually its
// grid). It springs the scroll view's panel so that a child sits in the middle of the clipped view,
// or, with the studio's LeftOn and ReLeft, so that the child's cell starts at the view's left edge.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    private const float c_springStrength = 8f;

    /// <summary>Springs the panel so the target ends in the middle of the view.</summary>
    public void CenterOn(Transform target)
    {
        MoveTo(target, false);
    }

    /// <summary>Springs the panel so the target's cell ends at the left edge of the view (centred
    /// up and down).</summary>
    public void LeftOn(Transform target)
    {
        MoveTo(target, true);
    }

    /// <summary>Left-aligns again the active child that is nearest the left edge of the view.</summary>
    public void ReLeft()
    {
        UIPanel panel = FindPanel();
        if (panel == null) return;
        Transform nearest = null;
        float nearestDistance = float.MaxValue;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            float distance = Mathf.Abs(OffsetFromPlace(panel, child, true).x);
            if (distance < nearestDistance) { nearestDistance = distance; nearest = child; }
        }
        if (nearest != null) LeftOn(nearest);
    }

    private void MoveTo(Transform target, bool left)
    {
        UIPanel panel = FindPanel();
        if (panel == null || target == null) return;
        Vector3 offset = OffsetFromPlace(panel, target, left);
        SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, c_springStrength);
    }

    /// <summary>The panel of the scroll view this object is in (or on).</summary>
    private UIPanel FindPanel()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView view = t.GetComponent<UIScrollView>();
            if (view != null) return view.panel;
        }
        return null;
    }

    /// <summary>How far the target is, in the panel's space, from the place the panel should bring
    /// it to: the middle of the view, or its left edge plus half a grid cell.</summary>
    private Vector3 OffsetFromPlace(UIPanel panel, Transform target, bool left)
    {
        Vector4 clip = panel.baseClipRegion;
        Vector2 clipOffset = panel.clipOffset;
        float placeX = clip.x + clipOffset.x;
        float placeY = clip.y + clipOffset.y;
        if (left)
        {
            UIGrid grid = GetComponent<UIGrid>();
            placeX += -clip.z * 0.5f + (grid != null ? grid.cellWidth * 0.5f : 0f);
        }
        Vector3 at = panel.transform.InverseTransformPoint(target.position);
        return new Vector3(at.x - placeX, at.y - placeY, 0f);
    }
}
