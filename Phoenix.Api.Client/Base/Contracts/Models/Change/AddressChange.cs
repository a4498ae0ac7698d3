/*
 * Change form of Address in which every member is nullable and init-only. Where Address defaults
 * to empty strings and zeros, a member here stays null unless a value is given. Once an instance
 * is built, its values cannot be changed.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Base.Contracts.Models.Change;

public class AddressChange
{
    public AddressChange()
    {
    }

    /// <summary>
    /// Chains to the eight-argument constructor and then sets the coordinates. If the shorter
    /// constructor is used instead, both coordinates stay null rather than becoming 0.
    /// </summary>
    public AddressChange(string? additionalInformation, string? cityName, CountryCode? countryCode, string? line1, string? line2, string? postalCode, string? regionName, string? stateName, double? longitude, double? latitude)
        : this(additionalInformation, cityName, countryCode, line1, line2, postalCode, regionName, stateName)
    {
        Longitude = longitude;
        Latitude = latitude;
    }

    public AddressChange(string? additionalInformation, string? cityName, CountryCode? countryCode, string? line1, string? line2, string? postalCode, string? regionName, string? stateName)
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

    /// <summary>
    /// Init-only: these can be set in a constructor or an object initializer, but not after
    /// construction.
    /// </summary>
    public string? AdditionalInformation { get; init; }
    public string? CityName { get; init; }
    public CountryCode? CountryCode { get; init; }
    public string? Line1 { get; init; }
    public string? Line2 { get; init; }
    public string? PostalCode { get; init; }
    public string? RegionName { get; init; }
    public string? StateName { get; init; }
    public double? Longitude { get; init; }
    public double? Latitude { get; init; }
}
