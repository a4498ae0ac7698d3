/*
 * Mutable class, unlike the record requests, that pairs a TransactionId with a PaymentStatus value
 * and an expiration time.
 */
using System;
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.Payment.Request;

public class UpdatePaymentStatusRequest
{
    public string TransactionId { get; set; }
    public PaymentStatus Status { get; set; }
    public DateTime ExpirationTime { get; set; }
}
