/*
 * The six currency codes, from AUD (0) to USD (5).
 */
namespace Phoenix.Common.Enums
{
    public enum CurrencyCode
    {
        AUD,
        CAD,
        EUR,
        AED,
        GBP,
        USD,
    }
}
