/*
 * Offer search request adding nothing to the base FindRequest.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Listings.Contracts.Requests;

public class FindOffersRequest : FindRequest
{

}
