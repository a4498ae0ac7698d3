/*
 * Exercises the bid-action and payment API clients against the in-process platform from
 * PlatformTest, creating records through a client and reading them back through the same client's
 * get, find and list calls. The bid test follows how an absentee maximum sets the leading amount,
 * and how deleting an action hides it from the filtered queries but not from the
 * IgnoreQueryFilters variants. The payment tests follow default-card bookkeeping for one user, and
 * a hold moving from pending through a webhook event to complete. xUnit builds a new class
 * instance per test, so each test starts on its own empty platform and ids begin afresh.
 */
using Phoenix.Api.Client.Clients;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Common.Enums;
using Phoenix.Contracts.BidAction.Models;

namespace Phoenix.Tests.ApiClient;

public class BidAndPaymentClientTests : PlatformTest
{
    /// <summary>
    /// Every bid goes to listing 7 with a default increment of 250, and the cached profile name is
    /// built from the user id, so user 2 becomes "user2".
    /// </summary>
    private static CreateBidAction Bid(long user, decimal amount, decimal max, decimal increment = 250) =>
        new() { ListingId = 7, UserProfileId = user, Amount = amount, MaxAmount = max, Increment = increment, CachedUserProfileName = $"user{user}" };

    [Fact]
    public async Task Absentee_bids_answer_up_to_their_maximum_and_deleted_bid_actions_drop_out()
    {
        var bids = Client<BidActionsApiClient>();
        // Ann opens at 5000 with a maximum of 8000, and Bo bids 6000 with no headroom. Ann's
        // absentee maximum answers Bo at 6000 + 250 = 6250, which is still under her 8000 cap, so
        // a new bid must exceed 6250 and Bo's 6200 is refused on Amount.
        var ann = (await bids.CreateBidActionAsync(new() { TransactionId = "pi_1", BidAction = Bid(1, 5000, 8000) })).Value;
        var bo = (await bids.CreateBidActionAsync(new() { BidAction = Bid(2, 6000, 6000) })).Value;
        var tooLow = await bids.CreateBidActionAsync(new() { BidAction = Bid(2, 6200, 6200) });

        Assert.Equal("pi_1", ann.TransactionId);
        Assert.Equal(("Amount", "The bid must be higher than 6250"), (tooLow.FirstError.Code, tooLow.FirstError.Description));
        var all = (await bids.GetAllBidsAsync(new() { ListingId = 7 })).Value.Items.ToList();
        // Two accepted bids yield three entries in this order: the generated answer at 6250
        // flagged IsAbsentee, Bo's 6000, then Ann's opening 5000.
        Assert.Equal([(6250m, 1L, true), (6000m, 2L, false), (5000m, 1L, false)], all.Select(b => (b.Amount, b.UserProfileId, b.IsAbsentee)));
        // Reading Ann's original action returns 6250, so the action's amount follows the absentee
        // answer rather than staying at 5000.
        Assert.Equal(6250, (await bids.GetBidActionAsync(ann.BidAction!.Id)).Value.Amount);
        // Is sends the user id as the text "2", and only Bo's action matches it.
        Assert.Equal(bo.BidAction!.Id, Assert.Single((await bids.FindBidActionsAsync(new() { Filters = [Is("UserProfileId", 2)] })).Value.Items).Id);
        Assert.Equal([7L], (await bids.GetListingIdsAsync(2)).Value.ListingIds);

        // After the delete, the filtered reads drop Bo (2 bids, 1 action) while the
        // IgnoreQueryFilters reads still count him (3 bids, 2 actions), so the deleted row remains
        // behind a query filter. User 2 is then linked to no listing.
        await bids.DeleteBidActionAsync(bo.BidAction.Id);
        Assert.Equal(2, (await bids.GetAllBidsAsync(new() { ListingId = 7 })).Value.Items.Count());
        Assert.Equal(3, (await bids.GetAllBidsIgnoreQueryFiltersAsync(new() { ListingId = 7 })).Value.Items.Count());
        Assert.Single((await bids.GetAllBidActionsAsync(7)).Value.BidActions!);
        Assert.Equal(2, (await bids.GetAllBidActionsIgnoreQueryFiltersAsync(7)).Value.BidActions!.Count());
        Assert.Empty((await bids.GetListingIdsAsync(2)).Value.ListingIds);
    }

    [Fact]
    public async Task A_user_keeps_one_default_card_through_adding_choosing_and_removing()
    {
        var payments = Client<PaymentsApiClient>();
        // The first card a user adds becomes primary and the second does not. The title and last
        // digits are read back from the token, so "tok_visa_4242" gives "visa" and "4242".
        var visa = (await payments.CreatePaymentMethodAsync(new(1, PaymentProcessor.Stripe, "tok_visa_4242"))).Value;
        var master = (await payments.CreatePaymentMethodAsync(new(1, PaymentProcessor.Stripe, "tok_mastercard_4444"))).Value;
        Assert.Equal(("visa", "4242", true, false), (visa.Title, visa.Last, visa.IsPrimary, master.IsPrimary));

        // Making the Mastercard the default moves the primary flag, so user 1's Stripe list has
        // exactly one primary entry. Filtering on the Undefined processor finds no cards at all.
        await payments.SetDefaultPaymentMethodAsync(master.Id);
        var methods = (await payments.GetAllPaymentMethodsByUserAndProcessorAsync(1, (int)PaymentProcessor.Stripe)).Value.Methods;
        Assert.Equal([false, true], methods.Select(m => m.IsPrimary));
        Assert.Empty((await payments.GetAllPaymentMethodsByUserAndProcessorAsync(1, (int)PaymentProcessor.Undefined)).Value.Methods);

        // Deleting the default card promotes the remaining Visa. User 1 therefore still has a main
        // method, while user 2 never added one and has none.
        await payments.DeletePaymentMethodAsync(master.Id);
        Assert.True((await payments.GetPaymentMethodAsync(visa.Id)).Value.IsPrimary);
        Assert.True((await payments.CheckIfThereIsMainPaymentMethodAsync(1)).Value);
        Assert.False((await payments.CheckIfThereIsMainPaymentMethodAsync(2)).Value);
    }

    [Fact]
    public async Task A_hold_is_a_pending_payment_moved_on_by_webhook_events_and_status_updates()
    {
        var payments = Client<PaymentsApiClient>();
        // A hold requested before the user owns any card fails, and the error is reported on
        // UserProfileId.
        var noCard = await payments.HoldPaymentAsync(new(1, 7, 5000, CurrencyCode.USD, DateTime.UtcNow));
        Assert.Equal("UserProfileId", noCard.FirstError.Code);

        var card = (await payments.CreatePaymentMethodAsync(new(1, PaymentProcessor.Stripe, "tok_visa_4242"))).Value;
        var hold = (await payments.HoldPaymentAsync(new(1, 7, 5000, CurrencyCode.USD, DateTime.UtcNow))).Value;
        // The webhook names the hold's transaction id, and the event moves the payment to
        // Authorized on that card and amount. With $$ only doubled braces interpolate, so the
        // closing braces are spaced apart to keep two of them from being read together.
        var body = $$"""{"id":"evt_9","type":"payment_intent.amount_capturable_updated","data":{"object":{"id":"{{hold.TransactionId}}"} } }""";
        var webhook = (await payments.StripeWebHookAsync(new() { Body = body })).Value;
        var payment = (await payments.GetPaymentAsync(webhook.PaymentId!.Value)).Value;
        Assert.Equal(("evt_9", card.Id, 5000m, PaymentStatus.Authorized), (webhook.EventId, payment.MethodId, payment.Amount, payment.Status));

        // Status updates find the payment by transaction id. The single payment fills
        // GetAllPaymentAsync's first page, and an unknown transaction id answers 404.
        await payments.UpdatePaymentStatusAsync(new() { TransactionId = hold.TransactionId!, Status = PaymentStatus.Complete });
        Assert.Equal(PaymentStatus.Complete, Assert.Single((await payments.GetAllPaymentAsync(0, 10)).Value.Items).Status);
        Assert.Equal(404, (await payments.UpdatePaymentStatusAsync(new() { TransactionId = "pi_none", Status = PaymentStatus.Complete })).FirstError.NumericType);
    }
}
