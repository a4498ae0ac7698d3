/*
 * One page of results: where the page starts (Offset), the overall TotalCount, and the page's
 * Items.
 */
using System.Collections.Generic;

namespace Phoenix.Base.Contracts.Responses;

public abstract class PagedResponse<T>
{
    public int Offset { get; set; }
    public int TotalCount { get; set; }
    public List<T> Items { get; set; } = [];
}
