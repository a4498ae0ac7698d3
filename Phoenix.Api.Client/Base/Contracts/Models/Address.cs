/*
 * Postal address with text fields and optional map coordinates. The parameterless constructor
 * leaves every string empty and both coordinates at zero. The two other constructors fill in the
 * fields directly, and the longer one adds the coordinates after the text fields are set.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Base.Contracts.Models;

public class Address
{
    public Address()
    {
    }

    /// <summary>
    /// Chains to the eight-argument constructor, which sets the text fields first, and then stores
    /// the coordinates. An Address built with the shorter constructor keeps Longitude and Latitude
    /// at 0.
    /// </summary>
    public Address(string additionalInformation, string cityName, CountryCode countryCode, string line1, string line2, string postalCode, string regionName, string stateName, double longitude, double latitude)
        : this(additionalInformation, cityName, countryCode, line1, line2, postalCode, regionName, stateName)
    {
        Longitude = longitude;
        Latitude = latitude;
    }

    /// <summary>
    /// Arguments are stored exactly as given, so a null argument replaces the empty-string default
    /// of its property.
    /// </summary>
    public Address(string additionalInformation, string cityName, CountryCode countryCode, string line1, string line2, string postalCode, string regionName, string stateName)
    {
        AdditionalInformation = additionalInformation;
        CityName = cityName;
        CountryCode = countryCode;
        Line1 = line1;
        Line2 = line2;
        PostalCode = postalCode;
        RegionName = regionName;
        StateName = stateName;
    }

    public string AdditionalInformation { get; set; } = "";
    public string CityName { get; set; } = "";
    public CountryCode CountryCode { get; set; }
    public string Line1 { get; set; } = "";
    public string Line2 { get; set; } = "";
    public string PostalCode { get; set; } = "";
    public string RegionName { get; set; } = "";
    public string StateName { get; set; } = "";
    public double Longitude { get; set; }
    public double Latitude { get; set; }
}
