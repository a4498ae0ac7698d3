/*
 * Positional record of a payment: user, listing, optional method and processor, transaction key,
 * amount, status and audit timestamps.
 */
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.Payment.Response;

public record PaymentResponse(
    long Id,
    long UserProfileId,
    long ListingId,
    long? MethodId,
    PaymentProcessor? PaymentProvider,
    string TransactionKey,
    decimal Amount,
    PaymentStatus Status,
    DateTime CreateAt,
    DateTime ModifiedAt,
    DateTime? DeletedAt);
