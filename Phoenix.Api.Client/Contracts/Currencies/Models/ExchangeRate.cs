/*
 * Exchange rate value with its source text and an UpdatedAt held as a decimal.
 */
namespace Phoenix.Contracts.Currencies.Models;

public class ExchangeRate
{
    public decimal Value { get; set; }
    public string Source { get; set; } = "";
    public decimal UpdatedAt { get; set; }
}
