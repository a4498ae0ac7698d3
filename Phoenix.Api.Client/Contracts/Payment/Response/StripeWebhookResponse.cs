/*
 * Mutable class recording one Stripe webhook event: id, optional payment link, body and time.
 */
namespace Phoenix.Contracts.Payment.Response;

public class StripeWebhookResponse
{
    public long Id { get; set; }
    public long? PaymentId { get; set; }
    public string? EventId { get; set; }
    public string? Body { get; set; }
    public DateTime Time { get; set; }
}
