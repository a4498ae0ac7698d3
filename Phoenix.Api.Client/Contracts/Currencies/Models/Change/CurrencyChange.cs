/*
 * Nullable form of the currency fields, used by both the create and the update requests so that
 * each field can be left unset; BidBands, when given, is a whole list.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.Currencies.Models.Change;

public class CurrencyChange
{
    public CurrencyCode? Code { get; set; } 
    public decimal? MinimumCommission { get; set; } 
    public decimal? MaximumCommission { get; set; } 
    public decimal? MinimumHold { get; set; } 
    public decimal? MaximumHold { get; set; } 
    public List<BidBand>? BidBands { get; set; }
    public bool? IsEnabled { get; set; }
}
