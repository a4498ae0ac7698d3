/*
 * Paging window given by Offset and Limit, plus Filter clauses in the form that
 * IQueryableExt.Filter applies to queries.
 */
using System.Collections.Generic;
using Phoenix.Common.Search.Extensions;

namespace Phoenix.Base.Contracts.Requests;

public abstract class BaseFindRequest
{
    public int Offset { get; set; }
    public int Limit { get; set; }
    
    public List<Filter> Filters { get; set; } = [];
}
