// Stand-in backend: the Categories calls of the site; a category's listings are those filed under it or its subcategories
// that the public may see (past their preview time, not withdrawn: withdrawn ones show only where a query asks for them).
using Microsoft.AspNetCore.Mvc;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Backend.Controllers;

public class CategoriesController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<CategoryDto> Get(string fullPath)
    {
        lock (Store.Sync)
        {
            var category = Flatten(Store.Categories).FirstOrDefault(c =>
                string.Equals(c.FullPath.TrimEnd('/'), fullPath.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
            if (category is null)
                return new EntityNotFoundException();

            var ids = Flatten(new[] { category }).Select(c => c.Id).ToHashSet();
            category.Listings = category.ShowsListings
                ? Store.Listings.Where(l => BackendStore.IsVisible(l, DateTime.UtcNow) && l.CategoryIds.Any(ids.Contains)
                    && l.Public.Auction.Status != ListingAuctionStatus.Withdrawn).ToList()
                : null;
            return category;
        }
    }

    [HttpGet]
    public Result<List<CategoryDto>> GetAll() => Store.Categories;

    private static IEnumerable<CategoryDto> Flatten(IEnumerable<CategoryDto> categories) =>
        categories.SelectMany(c => Flatten(c.Subcategories).Prepend(c));
}
