// Stand-in for NGUI's BetterList<T>: the list UIGrid.GetChildList returns.
public class BetterList<T>
{
	internal T[] buffer = new T[0];
	public int size = 0;

	internal void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
		buffer[size++] = item;
	}
}
