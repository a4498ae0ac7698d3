using Melnoro.Base.Contracts.Requests;

namespace Melnoro.Listings.Contracts.Requests;

public class FindCategoriesRequest : FindRequest
{

}
