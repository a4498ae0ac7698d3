/*
 * Paged response of Category items, with nothing added to the base.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Listings.Contracts.Models;

namespace Phoenix.Listings.Contracts.Responses;

public class FindCategoriesResponse : PagedResponse<Category>
{

}
