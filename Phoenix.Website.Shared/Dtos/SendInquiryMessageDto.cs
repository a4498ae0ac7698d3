/*
 * Holds a request to send inquiry text about a listing, naming no recipient.
 */
namespace Phoenix.Website.Shared.Dtos;

public class SendInquiryMessageRequest
{
    public long ListingId { get; set; }
    public string Text { get; set; } = "";
}
