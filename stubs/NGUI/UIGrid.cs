// Stand-in for the NGUI UI package: UIGrid, which lays its children out in cells, row by row
// (Horizontal) or column by column (Vertical), when it starts and whenever it is asked to.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    /// <summary>Cells in a row (Horizontal) or a column (Vertical); 0 puts them all in one.</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = false;
    public OnReposition onReposition;

    private bool m_reposition;

    /// <summary>Set to true to lay the grid out again in its next Update.</summary>
    public bool repositionNow
    {
        set
        {
            if (!value) return;
            m_reposition = true;
            enabled = true;
        }
    }

    private void Start()
    {
        Reposition();
        enabled = false;
    }

    private void Update()
    {
        if (m_reposition) Reposition();
        enabled = false;
    }

    /// <summary>The children in layout order: in sibling order, or by name when sorting is
    /// Alphabetic; inactive ones left out when hideInactive is set.</summary>
    public BetterList<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
            if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        if (sorting == Sorting.Alphabetic)
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        BetterList<Transform> list = new BetterList<Transform>();
        foreach (Transform child in children) list.Add(child);
        return list;
    }

    /// <summary>Places each child of GetChildList in the next cell, going right and down from the
    /// grid's origin, then runs onReposition.</summary>
    public void Reposition()
    {
        m_reposition = false;
        BetterList<Transform> list = GetChildList();
        int x = 0, y = 0;
        for (int i = 0; i < list.size; i++)
        {
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
        }
        if (onReposition != null) onReposition();
    }
}
