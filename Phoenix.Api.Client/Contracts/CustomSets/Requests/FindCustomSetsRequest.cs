/*
 * Custom-set search request deriving from BaseFindRequest, unlike the currency search, which uses
 * FindRequest.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Contracts.CustomSets.Requests;

public class FindCustomSetsRequest : BaseFindRequest
{
}
