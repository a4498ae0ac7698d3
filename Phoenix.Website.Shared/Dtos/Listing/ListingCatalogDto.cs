/*
 * Wraps a listing's preparation status, which is its only member.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingCatalogDto
    {
        public ListingPreparationStatus PreparationStatus { get; set; }
    }
}
