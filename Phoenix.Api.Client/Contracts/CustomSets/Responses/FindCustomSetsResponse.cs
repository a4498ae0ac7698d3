/*
 * Paged result of custom image sets, with no members beyond PagedResponse.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.CustomSets.Models;

namespace Phoenix.Contracts.CustomSets.Responses;

public class FindCustomSetsResponse : PagedResponse<SetOfImages>
{
}
