using System.Collections.Generic;

namespace Custom.Queue
{
	/// <summary>
	/// First-in first-out queue kept in a list, so it can also be asked whether it holds an item.
	/// PopUpManager keeps its waiting popups in one.
	/// </summary>
	public class CustomQueue<T>
	{
		private List<T> m_items;

		/// <summary>
		/// An empty queue with room for a_capacity items before the list grows.
		/// </summary>
		public CustomQueue(int a_capacity)
		{
			m_items = new List<T>(a_capacity);
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>
		/// Adds the item at the back.
		/// </summary>
		public void Enqueue(T a_item)
		{
			m_items.Add(a_item);
		}

		/// <summary>
		/// Removes and returns the item at the front; the queue must not be empty.
		/// </summary>
		public T Dequeue()
		{
			T item = m_items[0];
			m_items.RemoveAt(0);
			return item;
		}

		/// <summary>
		/// True when the item is anywhere in the queue.
		/// </summary>
		public bool ListContain(T a_item)
		{
			return m_items.Contains(a_item);
		}
	}
}
