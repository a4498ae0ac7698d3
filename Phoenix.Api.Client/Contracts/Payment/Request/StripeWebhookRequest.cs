/*
 * Wraps a Stripe webhook payload as an optional raw body string.
 */
namespace Phoenix.Contracts.Payment.Request;

public class StripeWebhookRequest
{
    public string? Body { get; set; }
}
