/*
 * Currency entity with its code, commission and hold limits, bid bands, exchange rate and enabled
 * flag, matching CurrencyChange but non-nullable; the bid-band list and the exchange rate start as
 * empty instances rather than null.
 */
using Phoenix.Base.Contracts;
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.Currencies.Models;

public class Currency : Entity
{
    public CurrencyCode Code { get; set; }
    public decimal MinimumCommission { get; set; }
    public decimal MaximumCommission { get; set; }
    public List<BidBand> BidBands { get; set; } = [];
    public ExchangeRate ExchangeRate { get; set; } = new();
    public decimal MinimumHold { get; set; }
    public decimal MaximumHold { get; set; }
    public bool IsEnabled { get; set; }
}
