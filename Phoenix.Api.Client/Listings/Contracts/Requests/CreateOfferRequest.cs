/*
 * Create request wrapping an OfferChange, initialized to an empty instance.
 */
using Phoenix.Listings.Contracts.Models.Change;

namespace Phoenix.Listings.Contracts.Requests;

public class CreateOfferRequest
{
    public OfferChange Offer { get; set; } = new();
}
