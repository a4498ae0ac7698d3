using Melnoro.Base.Contracts.Responses;
using Melnoro.Common.Enums;
using Melnoro.Listings.Contracts.Models;

namespace Melnoro.Listings.Contracts.Responses;

public class FindListingsResponse : PagedResponse<Listing>
{
    public List<CountryCode> AllCountries { get; set; } = new();
}
