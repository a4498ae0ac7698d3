/*
 * Every field is nullable, and Processor is a string here rather than the PaymentProcessor enum
 * used at creation.
 */
using System;

namespace Phoenix.Contracts.Payment.Request.PaymentMethod;

public record UpdatePaymentMethodRequest(
    long? UserProfileId,
    string? Title,
    string? Processor,
    string? Token,
    bool? IsPrimary,
    DateTime? ExpirationTime,
    bool? HasLastChargeFailed);
