/*
 * Class with an empty primary constructor; ListingId stays 0 when unset.
 */
namespace Phoenix.Contracts.Bid.Requests;

public class GetAllBidsRequest()
{
    public long ListingId { get; set; }
}
