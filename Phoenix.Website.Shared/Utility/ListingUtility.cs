/*
 * Classifies a listing's auction phase against a caller-supplied time using paired overloads: one
 * reads the times and status from a ListingDto, the other takes them as arguments, and both apply
 * the same comparisons. Separately, it builds image alt text from the listing title and the first
 * matching image tag.
 */
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Shared.Utility;

#nullable enable

public static class ListingUtility
{
    /// <summary>
    /// Live needs start &lt;= now &lt; end and Active status; with start 10:00 and end 12:00, now
    /// 12:00 is not live because the end bound is exclusive.
    /// </summary>
    public static bool IsLive(this ListingDto listing, DateTime now)
    {
        return 
            listing.Public.Auction.StartTime <= now &&
            now < listing.Public.Auction.ActualEndTime &&
            listing.Public.Auction.Status == ListingAuctionStatus.Active;
    }

    public static bool IsLive(DateTime startTime, DateTime actualEndTime, DateTime now, ListingAuctionStatus auctionStatus)
    {
        return
            startTime <= now &&
            now < actualEndTime &&
            auctionStatus == ListingAuctionStatus.Active;
    }

    /// <summary>
    /// The upper bound is exclusive, so at exactly the start time a listing stops being coming soon
    /// and, if Active, is live.
    /// </summary>
    public static bool IsComingSoon(DateTime previewTime, DateTime startTime, DateTime now, ListingAuctionStatus auctionStatus)
    {
        return
            previewTime <= now &&
            now < startTime &&
            auctionStatus == ListingAuctionStatus.Active;
    }

    public static bool IsComingSoon(this ListingDto listing, DateTime now)
    {
        return
            listing.Public.Auction.PreviewTime <= now &&
            now < listing.Public.Auction.StartTime &&
            listing.Public.Auction.Status == ListingAuctionStatus.Active;
    }

    /// <summary>
    /// Ignores status, so a non-active listing past its end still counts; at exactly the end time
    /// it is previous, not live.
    /// </summary>
    public static bool IsPrevious(this ListingDto listing, DateTime now)
    {
        return listing.Public.Auction.ActualEndTime <= now;
    }

    public static bool IsPrevious(DateTime actualEndTime, DateTime now)
    {
        return actualEndTime <= now;
    }

	/// <summary>
	/// Tags are checked in a fixed order, ignoring case, and the first match wins: tags [exterior,
	/// interior] yield the Interior text; with no match, only the title is returned.
	/// </summary>
	public static string GetImageAlt(ListingDto listing, List<string> imageTags)
	{
		if (imageTags.Contains("interior", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " " + listing.Public.Interior + " Interior";

		if (imageTags.Contains("exterior", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " " + listing.Public.Exterior + " Exterior";

		if (imageTags.Contains("mechanical", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " Mechanical";

		if (imageTags.Contains("documentation", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " Documentation";

		if (imageTags.Contains("other", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " Other";

		if (imageTags.Contains("videos", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " Video";

		if (imageTags.Contains("thumbnail", StringComparer.CurrentCultureIgnoreCase))
			return listing.Public.Title + " Thumbnail";

		return listing.Public.Title;
	}
}
