// Stand-in for the platform's activity log (api/activity-entries), reviews (api/reviews) and listing views (api/view/listing),
// and a plain stand-in for the Carfax vehicle-history service (api/carfax): it knows no vehicle at risk, and a report
// it is asked for is only written to the log.
using Phoenix.Activity.Api.Contracts.Models;
using Phoenix.Activity.Api.Contracts.Requests;
using Phoenix.Activity.Api.Contracts.Responses;
using Phoenix.Contracts.Carfax.Request;
using Phoenix.Contracts.Carfax.Response;
using Phoenix.Contracts.Review.Request;
using Phoenix.Contracts.View.Request;
using Phoenix.Contracts.View.Response;

namespace Phoenix.Platform.Api;

/// <summary>A seller's review as the reviews service keeps it.</summary>
public class Review
{
    public long Id { get; set; }
    public long ReviewerUserProfileId { get; set; }
    public long SellerUserProfileId { get; set; }
    public int Rating { get; set; }
    public string Text { get; set; } = "";
    public string CachedAuthorName { get; set; } = "";
    public string CachedAuthorUsername { get; set; } = "";
    public string CachedAuthorAvatarPath { get; set; } = "";
    public string CachedAuthorLocation { get; set; } = "";
    public bool IsApproved { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
}

public static class OtherEndpoints
{
    public static void MapOtherEndpoints(this WebApplication app)
    {
        var activity = app.MapGroup("api/activity-entries");
        activity.MapPost("", (CreateActivityEntryRequest r, Store s) => s.ActivityEntries.Add(id =>
        {
            var entry = Store.Changed(new ActivityEntry(), r.ActivityEntry);
            entry.Id = id;
            entry.Time = DateTime.UtcNow;
            return entry;
        }));
        activity.MapPost("find", (FindActivityEntriesRequest r, Store s) => Store.Find<FindActivityEntriesResponse, ActivityEntry>(s.ActivityEntries.Values, r));

        var reviews = app.MapGroup("api/reviews");
        reviews.MapGet("", (int? offset, int? limit, Store s) =>
            new { Offset = offset ?? 0, TotalCount = s.Reviews.Count, Items = s.Reviews.Values.Skip(offset ?? 0).Take(limit ?? 10).ToList() });
        reviews.MapGet("{id:long}", (long id, Store s) => s.Reviews.TryGetValue(id, out var review) ? Results.Ok(review) : Store.NotFound("Review", id));
        reviews.MapPost("", (CreateReviewRequest r, Store s) => s.Reviews.Add(id =>
        {
            var review = Store.Changed(new Review { Id = id }, r);
            review.CreatedAt = review.ModifiedAt = DateTime.UtcNow;
            return review;
        }));
        reviews.MapPut("{id:long}", (long id, UpdateReviewRequest r, Store s) =>
        {
            if (!s.Reviews.TryGetValue(id, out var review))
                return Store.NotFound("Review", id);
            Store.Mapper.ApplyChanges(review, r);
            review.ModifiedAt = DateTime.UtcNow;
            return Results.Ok(review);
        });
        reviews.MapDelete("{id:long}", (long id, Store s) => s.Reviews.Remove(id) ? Results.NoContent() : Store.NotFound("Review", id));

        var views = app.MapGroup("api/view/listing");
        views.MapGet("{listingId:long}/count", (long listingId, Store s) => new ListingViewCountResponse(s.Views.Count(v => v.ListingId == listingId)));
        views.MapPost("", (CreateListingViewsRequest r, Store s) =>
        {
            s.Views.AddRange(r.Views);
            return Results.Ok();
        });

        var carfax = app.MapGroup("api/carfax");
        carfax.MapGet("pre-check/{listingId:long}/eu", (long listingId) => new PreCheckRiskResponse(false));
        carfax.MapPost("generate-report/{listingId:long}/{region:regex(^(eu|us)$)}", (long listingId, string region, GenerateReportRequest r, ILogger<Store> log) =>
        {
            log.LogInformation("Carfax {Region} report made for listing {ListingId}", region, listingId);
            return new GenerateReportResponse();
        });
    }
}
