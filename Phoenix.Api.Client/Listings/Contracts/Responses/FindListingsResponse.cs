/*
 * Paged Listing response that also carries a list of CountryCode values.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Common.Enums;
using Phoenix.Listings.Contracts.Models;

namespace Phoenix.Listings.Contracts.Responses;

public class FindListingsResponse : PagedResponse<Listing>
{
    public List<CountryCode> AllCountries { get; set; } = new();
}
