/*
 * Paging and filter query in which Select starts as "all" and Filter starts as an empty list.
 */
using System.Collections.Generic;

namespace Phoenix.Base.Contracts;

public class FindQuery
{
    public int Limit { get; set; }
    public int Offset { get; set; }
    public string Select { get; set; } = "all";
    public List<FilterItem> Filter { get; set; } = [];
}
