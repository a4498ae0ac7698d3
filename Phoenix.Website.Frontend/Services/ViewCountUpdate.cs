/*
 * Message payload from which ListingService forwards only ViewCount.
 */
namespace Phoenix.Website.Frontend.Services
{
    public record ViewCountUpdate(long ListingId, long ViewCount);
}
