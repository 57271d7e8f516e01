// Stand-in for NGUI's BetterList<T>: a growable list with a public size.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	readonly List<T> items = new List<T>();

	/// <summary>
	/// size is read-only here; in NGUI it is a writable public field.
	/// </summary>
	public int size { get { return items.Count; } }
	public T this[int i] { get { return items[i]; } set { items[i] = value; } }

	public void Add(T item) { items.Add(item); }
	public bool Remove(T item) { return items.Remove(item); }
	public bool Contains(T item) { return items.Contains(item); }
	public void Clear() { items.Clear(); }
	public T[] ToArray() { return items.ToArray(); }

	public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
	IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
}
