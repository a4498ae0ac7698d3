/*
 * Batch of listing views to create together.
 */
using Phoenix.Contracts.View.Models;

namespace Phoenix.Contracts.View.Request;

public class CreateListingViewsRequest
{
    /// <summary>
    /// Starts as an empty list, so callers can add views without allocating one first.
    /// </summary>
    public List<ListingView> Views { get; set; } =
        new List<ListingView>();
}
