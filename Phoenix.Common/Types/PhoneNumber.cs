/*
 * Stores a phone number as country code, prefix and number. Both constructors leave prefix and
 * number empty; the one-argument form chains to the parameterless one first. ToString joins prefix
 * and number directly and omits the country code, e.g. "+44" and "1234" give "+441234".
 */
using Phoenix.Common.Enums;

namespace Phoenix.Common.Types;

public class PhoneNumber
{
    public PhoneNumber(CountryCode countryCode) : this()
    {
        CountryCode = countryCode;
    }
    
    public PhoneNumber()
    {
        CountryCode = CountryCode.Unspecified;
        Prefix = "";
        Number = "";
    }

    public CountryCode CountryCode { get; set; }
    public string Prefix { get; set; }
    public string Number { get; set; }

    public override string ToString() => Prefix + Number;
}
