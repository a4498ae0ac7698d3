namespace Phoenix.Base.Shared.Extensions;

public static class ListExtensions
{
    /// <summary>
    /// Adds the item unless the list already holds it.
    /// </summary>
    public static void AddUnique<T>(this List<T> list, T item)
    {
        if (!list.Contains(item))
        {
            list.Add(item);
        }
    }

    /// <summary>
    /// Removes every occurrence of the item.
    /// </summary>
    public static int RemoveAll<T>(this List<T> list, T item) => list.RemoveAll(x => EqualityComparer<T>.Default.Equals(x, item));
}
