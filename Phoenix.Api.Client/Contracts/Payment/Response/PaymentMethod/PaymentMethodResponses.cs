/*
 * Wraps a sequence of payment method records in one response.
 */
namespace Phoenix.Contracts.Payment.Response.PaymentMethod;

public record PaymentMethodsByUserAndProcessorResponse(
    IEnumerable<PaymentMethodResponse> Methods);
