// Stand-in for the platform's bidding service (api/bid-action, api/bids) and its payment service (api/payments).
// Absentee bids answer each other up to their maximum (proxy bidding). Stripe is not reached: a hold is kept as a pending
// payment on the user's default card, Stripe's webhook events move payments on, and a card token tok_<brand>_<digits>
// gives the card's title and last digits.
using System.Text.Json.Nodes;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Contracts.Bid.Requests;
using Phoenix.Contracts.Bid.Responses;
using Phoenix.Contracts.BidAction.Models;
using Phoenix.Contracts.BidAction.Requests;
using Phoenix.Contracts.BidAction.Responses;
using Phoenix.Contracts.Payment.Request;
using Phoenix.Contracts.Payment.Request.PaymentMethod;
using Phoenix.Contracts.Payment.Response;
using Phoenix.Contracts.Payment.Response.PaymentMethod;

namespace Phoenix.Platform.Api;

public static class BidEndpoints
{
    public static void MapBidEndpoints(this WebApplication app)
    {
        var actions = app.MapGroup("api/bid-action");
        actions.MapGet("", (long listingId, Store s) => new GetAllBidActionsResponse { BidActions = s.BidActions.Values.Where(a => a.ListingId == listingId && a.DeletedAt is null).ToList() });
        actions.MapGet("including-deleted", (long listingId, Store s) => new GetAllBidActionsResponse { BidActions = s.BidActions.Values.Where(a => a.ListingId == listingId).ToList() });
        actions.MapGet("{id:long}", (long id, Store s) => s.BidActions.TryGetValue(id, out var a) ? Results.Ok(a) : Store.NotFound("Bid action", id));
        actions.MapGet("listings/{userProfileId:long}", (long userProfileId, Store s) => new ListingIdsByBidActionResponse(
            s.BidActions.Values.Where(a => a.UserProfileId == userProfileId && a.DeletedAt is null).Select(a => a.ListingId).Distinct().ToList()));
        actions.MapPost("", (CreateBidActionRequest r, Store s) =>
        {
            var b = r.BidAction;
            var highest = LiveBids(s, b.ListingId).Select(x => x.Amount).DefaultIfEmpty(0).Max();
            if (b.Amount <= highest)
                return Store.Invalid(nameof(b.Amount), $"The bid must be higher than {highest}");
            var action = s.BidActions.Add(id => new BidActionResponse
            {
                Id = id, ListingId = b.ListingId, UserProfileId = b.UserProfileId, CreatedAt = DateTime.UtcNow, Increment = b.Increment,
                MaxAmount = Math.Max(b.MaxAmount, b.Amount), CachedAvatar = b.CachedUserProfileAvatar, CachedUsername = b.CachedUserProfileName,
                AllowReserveJump = b.AllowReserveJump,
            });
            PlaceBid(s, action, b.Amount, false);
            while (true)
            {
                var top = LiveBids(s, b.ListingId).MaxBy(x => x.Amount)!;
                var rival = s.BidActions.Values.Where(a => a.ListingId == b.ListingId && a.DeletedAt is null && a.UserProfileId != top.UserProfileId
                    && a.Increment > 0 && a.MaxAmount >= top.Amount + a.Increment).MaxBy(a => a.MaxAmount);
                if (rival is null)
                    break;
                PlaceBid(s, rival, top.Amount + rival.Increment, true);
            }
            return Results.Ok(new CreateBidActionResponse { BidAction = action, TransactionId = r.TransactionId });
        });
        actions.MapPost("find", (FindBidActionsRequest r, Store s) => Store.Find<FindBidActionsResponse, BidAction>(s.BidActions.Values.Select(a =>
            new BidAction
            {
                Id = a.Id, ListingId = a.ListingId, UserProfileId = a.UserProfileId, Increment = a.Increment, MaxAmount = a.MaxAmount, CreatedAt = a.CreatedAt,
                CachedUsername = a.CachedUsername ?? "", Amount = a.Amount, CachedProfileImage = a.CachedAvatar, DeletedAt = a.DeletedAt,
            }), r));
        actions.MapDelete("{id:long}", (long id, Store s) =>
        {
            if (!s.BidActions.TryGetValue(id, out var action))
                return Store.NotFound("Bid action", id);
            action.DeletedAt = DateTime.UtcNow;
            return Results.NoContent();
        });

        var bids = app.MapGroup("api/bids");
        bids.MapPost("", (GetAllBidsRequest r, Store s) => new GetAllBidsResponse { Items = LiveBids(s, r.ListingId).OrderByDescending(b => b.Amount).ToList() });
        bids.MapPost("including-deleted", (GetAllBidsRequest r, Store s) => new GetAllBidsResponse { Items = s.Bids.Where(b => b.ListingId == r.ListingId).OrderByDescending(b => b.Amount).ToList() });

        var payments = app.MapGroup("api/payments");
        payments.MapGet("", (int? offset, int? limit, Store s) => Store.Page<PaymentPagedResponse, PaymentResponse>(s.Payments.Values, offset, limit));
        payments.MapGet("{id:long}", (long id, Store s) => s.Payments.TryGetValue(id, out var p) ? Results.Ok(p) : Store.NotFound("Payment", id));
        payments.MapPost("hold", (HoldPaymentRequest r, Store s) =>
        {
            var card = s.PaymentMethods.Values.FirstOrDefault(m => m.UserProfileId == r.UserProfileId && m.IsPrimary);
            if (card is null)
                return Store.Invalid(nameof(r.UserProfileId), "The user has no default payment method");
            var key = $"pi_{Guid.NewGuid():N}";
            var now = DateTime.UtcNow;
            s.Payments.Add(id => new PaymentResponse(id, r.UserProfileId, r.ListingId, card.Id, PaymentProcessor.Stripe, key, r.Amount, PaymentStatus.Pending, now, now, null));
            // The client secret is only the key with "_secret" appended. At Stripe, a
            // PaymentIntent's secret is issued by Stripe and has a further random part after
            // "_secret", and Stripe.js cannot confirm this one.
            return Results.Ok(new HoldResponse { TransactionId = key, ClientSecret = key + "_secret" });
        });
        payments.MapPost("stripe-webhook", (StripeWebhookRequest r, Store s) =>
        {
            var stripeEvent = JsonNode.Parse(r.Body ?? "{}");
            var key = (string?)stripeEvent?["data"]?["object"]?["id"];
            var payment = s.Payments.Values.FirstOrDefault(p => p.TransactionKey == key);
            PaymentStatus? status = (string?)stripeEvent?["type"] switch
            {
                "payment_intent.amount_capturable_updated" => PaymentStatus.Authorized,
                "payment_intent.succeeded" => PaymentStatus.Complete,
                "payment_intent.payment_failed" => PaymentStatus.Failed,
                "payment_intent.canceled" => PaymentStatus.Cancelled,
                _ => null,
            };
            var now = DateTime.UtcNow;
            if (payment is not null && status is not null)
                s.Payments[payment.Id] = payment with { Status = status.Value, ModifiedAt = now };
            return s.StripeWebhooks.Add(id => new StripeWebhookResponse { Id = id, PaymentId = payment?.Id, EventId = (string?)stripeEvent?["id"], Body = r.Body, Time = now });
        });
        payments.MapPost("status", (UpdatePaymentStatusRequest r, Store s) =>
        {
            var payment = s.Payments.Values.FirstOrDefault(p => p.TransactionKey == r.TransactionId);
            if (payment is null)
                return Store.NotFound("Payment", r.TransactionId);
            s.Payments[payment.Id] = payment with { Status = r.Status, ModifiedAt = DateTime.UtcNow };
            return Results.NoContent();
        });

        var methods = payments.MapGroup("methods");
        methods.MapGet("", (long userId, int? processor, Store s) => new PaymentMethodsByUserAndProcessorResponse(s.PaymentMethods.Values
            .Where(m => m.UserProfileId == userId && (processor is null || m.Processor == ((PaymentProcessor)processor).ToString())).ToList()));
        methods.MapGet("{id:long}", (long id, Store s) => s.PaymentMethods.TryGetValue(id, out var m) ? Results.Ok(m) : Store.NotFound("Payment method", id));
        methods.MapPost("", (CreatePaymentMethodRequest r, Store s) =>
        {
            var brand = r.Token.Split('_').ElementAtOrDefault(1) ?? "card";
            var digits = new string(r.Token.Where(char.IsDigit).TakeLast(4).ToArray());
            var isFirst = !s.PaymentMethods.Values.Any(m => m.UserProfileId == r.UserProfileId);
            var now = DateTime.UtcNow;
            return s.PaymentMethods.Add(id => new PaymentMethodResponse(id, now, now, null, r.UserProfileId, brand, r.Processor.ToString(), isFirst, default, false, digits, "card"));
        });
        methods.MapDelete("{id:long}", (long id, Store s) =>
        {
            if (!s.PaymentMethods.TryGetValue(id, out var method))
                return Store.NotFound("Payment method", id);
            s.PaymentMethods.Remove(id);
            if (method.IsPrimary && s.PaymentMethods.Values.FirstOrDefault(m => m.UserProfileId == method.UserProfileId) is { } next)
                s.PaymentMethods[next.Id] = next with { IsPrimary = true };
            return Results.NoContent();
        });
        methods.MapPatch("{id:long}", (long id, Store s) =>
        {
            if (!s.PaymentMethods.TryGetValue(id, out var method))
                return Store.NotFound("Payment method", id);
            foreach (var m in s.PaymentMethods.Values.Where(m => m.UserProfileId == method.UserProfileId).ToList())
                s.PaymentMethods[m.Id] = m with { IsPrimary = m.Id == id };
            return Results.NoContent();
        });
        methods.MapPost("there-is-prmary/{userProfileId:long}", (long userProfileId, Store s) =>
            s.PaymentMethods.Values.Any(m => m.UserProfileId == userProfileId && m.IsPrimary));
    }

    private static IEnumerable<BidResponse> LiveBids(Store s, long listingId) =>
        s.Bids.Where(b => b.ListingId == listingId && s.BidActions[b.BidActionId].DeletedAt is null);

    private static void PlaceBid(Store s, BidActionResponse action, decimal amount, bool isAbsentee)
    {
        action.Amount = amount;
        s.Bids.Add(new BidResponse
        {
            ListingId = action.ListingId, BidActionId = action.Id, UserProfileId = action.UserProfileId, CreatedAt = DateTime.UtcNow, Amount = amount,
            CachedAvatar = action.CachedAvatar ?? "", CachedUsername = action.CachedUsername ?? "", IsAbsentee = isAbsentee,
        });
    }
}
