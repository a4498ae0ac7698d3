/*
 * Positional record giving user, listing, amount, currency and listing end time.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.Payment.Request;

public record HoldPaymentRequest(
    long UserProfileId,
    long ListingId,
    decimal Amount,
    CurrencyCode CurrencyCode,
    DateTime EndTimeOfListing);
