/*
 * Adds a free-text SearchPhrase and an ordered list of SortingRule entries, in the form
 * IQueryableExt.Sort consumes, to the paging and filters.
 */
using System.Collections.Generic;
using Phoenix.Common.Search.Extensions;

namespace Phoenix.Base.Contracts.Requests;

public abstract class FindRequest: BaseFindRequest
{
    public string SearchPhrase { get; set; } = "";
    public List<SortingRule> Sorting { get; set; } = [];
}
