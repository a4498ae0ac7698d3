/*
 * Wraps a sequence of items; because Items is required, every initializer must set it, replacing
 * the empty default.
 */
using System.Collections;

namespace Phoenix.Contracts.Finder.Responses;

public class FinderResponse<T>
{
    public required IEnumerable<T> Items { get; init; } = Enumerable.Empty<T>();
}
