/*
 * Names a listing, its winning user and winning bid amount.
 */
namespace Phoenix.Contracts.Payment.Request;

public class FinalizeTransactionRequest
{
    public long ListingId { get; set; }
    public long WinnerId { get; set; }
    public decimal WinBidValue { get; set; }
}
