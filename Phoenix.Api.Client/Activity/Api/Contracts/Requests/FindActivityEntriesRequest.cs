/*
 * Activity search request that adds nothing to FindRequest's paging, filters, phrase or sorting.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Activity.Api.Contracts.Requests;

public class FindActivityEntriesRequest: FindRequest
{
}
