/*
 * Carries a postal address with country, coordinates and text lines; every string starts empty
 * rather than null.
 */
using Phoenix.Base.Shared.Attributes.Validation;
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Address
{
    public class AddressDto
    {
        /// <summary>
        /// Not nullable, so an unset country reads as the enum's zero member, unlike the nullable
        /// country in CityAddressDto.
        /// </summary>
        public CountryCode CountryCode { get; set; }

        public double Longitude { get; set; }
        public double Latitude { get; set; }

        /// <summary>
        /// StateName is the only field here with a validation attribute.
        /// </summary>
        [NotWhiteSpace]
        public string StateName { get; set; } = "";

        public string RegionName { get; set; } = "";

        public string CityName { get; set; } = "";

        public string PostalCode { get; set; } = "";

        public string Line1 { get; set; } = "";

        public string Line2 { get; set; } = "";

        public string AdditionalInformation { get; set; } = "";
    }
}
