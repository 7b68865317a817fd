// Stand-in for the NGUI UI package: BetterList<T>, NGUI's list with a public size and an indexer.
using System.Collections.Generic;

public class BetterList<T>
{
    private readonly List<T> m_items = new List<T>();

    /// <summary>Number of items in the list.</summary>
    public int size { get { return m_items.Count; } }

    public T this[int i] { get { return m_items[i]; } set { m_items[i] = value; } }

    public void Add(T item) { m_items.Add(item); }
}
