/*
 * Holds a city-level address; CountryCode is nullable, so a missing country stays null, while the
 * strings default to empty.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Address
{
    public class CityAddressDto
    {
        public CountryCode? CountryCode { get; set; }
        public string StateName { get; set; } = "";
        public string CityName { get; set; } = "";
        public string PostalCode { get; set; } = "";
    }
}
