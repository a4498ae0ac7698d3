using Melnoro.Listings.Contracts.Models.Change;

namespace Melnoro.Listings.Contracts.Requests;

public class UpdateOfferRequest
{
    public OfferChange Offer { get; set; } = new();
}
