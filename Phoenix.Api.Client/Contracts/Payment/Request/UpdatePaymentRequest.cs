/*
 * Payment update in which every field is nullable and Status is a plain int, not an enum.
 */
using System;

namespace Phoenix.Contracts.Payment.Request;

public record UpdatePaymentRequest(
    long? UserProfileId,
    long? OfferId,
    long? MethodId,
    string? TransactionKey,
    decimal? Amount,
    int? Status,
    DateTime? Time);
