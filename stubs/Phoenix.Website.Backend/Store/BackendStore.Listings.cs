// Stand-in backend: listing queries computed from the listings in memory and their times.
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public ListingPagedDto QueryListings(ListingQueryDto query, DateTime now)
    {
        lock (Sync)
        {
            var visible = Listings.Where(l => !l.Public.IsUnlisted && l.Public.Auction.PreviewTime <= now).ToList();
            bool IsAvailableNow(ListingDto l) => l.Public.Auction.Status == ListingAuctionStatus.AvailableNow;
            bool IsPrevious(ListingDto l) => !IsAvailableNow(l) && l.IsPrevious(now)
                && (query.IsWithdrawn || l.Public.Auction.Status != ListingAuctionStatus.Withdrawn);

            var matching = visible.Where(l => Matches(l, query.SearchPhrase)).ToList();
            var inPhase = matching.Where(l =>
                (query.IsLive && l.IsLive(now)) ||
                (query.IsComingSoon && l.IsComingSoon(now)) ||
                (query.IsPrevious && IsPrevious(l)) ||
                (query.IsAvailableNow && IsAvailableNow(l))).ToList();

            var results = inPhase
                .Where(l => query.CountryCodes.Count == 0 || query.CountryCodes.Contains(l.Public.Address.CountryCode))
                .OrderBy(l => IsPrevious(l) ? 1 : 0)
                .ThenBy(l => IsPrevious(l) ? -l.Public.Auction.ActualEndTime.Ticks : l.IsComingSoon(now) ? l.Public.Auction.StartTime.Ticks : l.Public.Auction.ActualEndTime.Ticks)
                .Take(query.Limit ?? int.MaxValue)
                .ToList();

            return new ListingPagedDto
            {
                Results = results,
                Featured = query.IsFeatured ? results.Where(l => l.Public.IsFeatured).ToList() : new(),
                LiveCount = matching.Count(l => l.IsLive(now)),
                ComingSoonCount = matching.Count(l => l.IsComingSoon(now)),
                PreviousCount = matching.Count(IsPrevious),
                Countries = CountCountries(inPhase),
                AllCountries = CountCountries(visible),
            };
        }
    }

    public SuggestionDataDto Suggest(int limit, string searchTerm, DateTime now)
    {
        lock (Sync)
        {
            var titles = Listings
                .Where(l => !l.Public.IsUnlisted && l.Public.Auction.PreviewTime <= now && Matches(l, searchTerm))
                .GroupBy(l => $"{l.Public.BrandName} {l.Public.ModelName}".Trim())
                .Select(g => new SuggestionDto { Title = g.Key, Count = g.Count() })
                .OrderByDescending(s => s.Count).ThenBy(s => s.Title)
                .ToList();
            return new SuggestionDataDto { Suggestions = titles.Take(limit).ToList(), CanLoadMore = titles.Count > limit };
        }
    }

    private static bool Matches(ListingDto listing, string? phrase) =>
        string.IsNullOrWhiteSpace(phrase) ||
        phrase.Split(' ', StringSplitOptions.RemoveEmptyEntries).All(word =>
            new[] { listing.Public.Title, listing.Public.BrandName, listing.Public.ModelName, listing.Public.Year.ToString() }
                .Any(text => text.Contains(word, StringComparison.OrdinalIgnoreCase)));

    private static List<ListingCountryEntry> CountCountries(IEnumerable<ListingDto> listings) => listings
        .GroupBy(l => l.Public.Address.CountryCode)
        .Select(g => new ListingCountryEntry { CountryCode = g.Key, Count = g.Count() })
        .OrderByDescending(c => c.Count)
        .ToList();
}
