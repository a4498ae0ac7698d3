/*
 * Bid band pairing a minimum threshold with the minimum increment that goes with it.
 */
namespace Phoenix.Contracts.Currencies.Models;

public class BidBand
{
    public decimal MinimumThreshold { get; set; }
    public decimal MinimumIncrement { get; set; }
}
