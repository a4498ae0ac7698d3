using Melnoro.Base.Contracts.Responses;
using Melnoro.Listings.Contracts.Models;

namespace Melnoro.Listings.Contracts.Responses;

public class GetOfferResponse : GetResponse<Offer>
{

}
