/*
 * Single-item response. The new() constraint lets Item start as an empty instance instead of null.
 */
namespace Phoenix.Base.Contracts.Responses;

public abstract class GetResponse<T> where T : new()
{
    public T Item { get; set; } = new();
}
