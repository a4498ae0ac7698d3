/*
 * Positional record of a user's payment method, with audit timestamps, processor, primary flag,
 * expiration and last-charge failure state.
 */
namespace Phoenix.Contracts.Payment.Response.PaymentMethod;

public record PaymentMethodResponse(
    long Id,
    DateTime CreatedAt,
    DateTime ModifiedAt,
    DateTime? DeletedAt,
    long UserProfileId,
    string Title,
    string Processor,
    bool IsPrimary,
    DateTime ExpirationTime,
    bool HasLastChargeFailed,
    string Last,
    string Type);
