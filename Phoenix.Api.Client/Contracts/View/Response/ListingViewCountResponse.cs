/*
 * Holds a single long count of views for a listing.
 */
namespace Phoenix.Contracts.View.Response;

public record ListingViewCountResponse(long Count);
