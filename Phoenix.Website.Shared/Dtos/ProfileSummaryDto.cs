/*
 * Holds four integer counters for a profile: listings, bids, invoices and favorites.
 */
namespace Phoenix.Website.Shared.Dtos;

public class ProfileSummaryDto
{
    public int ListingsCount { get; set; }
    public int BidsCount { get; set; }
    public int InvoicesCount { get; set; }
    public int FavoritesCount { get; set; }
}
