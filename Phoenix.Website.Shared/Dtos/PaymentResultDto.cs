/*
 * Reports payment success, with an optional error message and intent status.
 */
namespace Phoenix.Website.Shared.Dtos;

public class PaymentResultDto
{
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
    public string? PaymentIntentStatus { get; set; }
}
