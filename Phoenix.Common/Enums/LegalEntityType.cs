/*
 * Individual and Company alias Private and Dealer, sharing their numeric values.
 */
namespace Phoenix.Common.Enums
{
    public enum LegalEntityType
    {
        Private,
        Dealer,
        Oem,
        Individual = Private,
        Company = Dealer,
    }
}
