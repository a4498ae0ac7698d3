using Melnoro.Listings.Contracts.Models.Change;

namespace Melnoro.Listings.Contracts.Requests;

public class CreateOfferRequest
{
    public OfferChange Offer { get; set; } = new();
}
