/*
 * Request to add a payment method, naming the profile, a PaymentProcessor value and a token.
 */
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.Payment.Request.PaymentMethod;

public record CreatePaymentMethodRequest(long UserProfileId, PaymentProcessor Processor, string Token);
