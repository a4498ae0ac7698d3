/*
 * Holds one page of Items with a Start value and a TotalCount; Items defaults empty.
 */
using System.Collections.Generic;

namespace Phoenix.Website.Shared.Data;

public class PagedDto<T>
{
    public List<T> Items { get; set; } = [];
    public int Start { get; set; }
    public int TotalCount { get; set; }
}
