/*
 * Defines three auction tiers; with no explicit values, Bronze is 0, Silver 1 and Gold 2.
 */
namespace Phoenix.Common.Enums
{
    public enum AuctionTierType
    {
        Bronze,
        Silver,
        Gold
    }
}
