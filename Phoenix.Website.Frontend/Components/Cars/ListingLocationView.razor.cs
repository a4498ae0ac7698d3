/*
 * Formats an AddressDto as a location line, either as plain text through a static helper or as
 * rendered markup. A CountryCode of 0 counts as no country, and a blank or whitespace city counts
 * as no city. Country names come from CountryUtility.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Common;
using Phoenix.Website.Shared.Dtos.Address;

namespace Phoenix.Website.Frontend.Components.Cars;

public class ListingLocationView : ComponentBase
{
    [Parameter, EditorRequired]
    public required AddressDto Value { get; set; }

    /// <summary>
    /// Joins only the non-blank fields in city, state, country order with ", ": a city and a
    /// nonzero country with a blank state give "City, CountryName", and an address with none of
    /// them gives an empty string.
    /// </summary>
    public static string AsText(AddressDto address)
    {
        var result = new List<string>();

        if (!string.IsNullOrWhiteSpace(address.CityName))
        {
            result.Add(address.CityName);
        }
        
        if (!string.IsNullOrWhiteSpace(address.StateName))
        {
            result.Add(address.StateName);
        }
        
        if (address.CountryCode != 0)
        {
            result.Add(CountryUtility.GetCountryName(address.CountryCode));
        }

        return string.Join(", ", result);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "location");
        builder.AddAttribute(2, "b-dg7scq9zq7");

        // Unlike AsText, the markup leaves out the state and wraps the country in a span. A blank
        // city reaches the second branch whatever the country code, including 0, and the third
        // branch is reached only with a city and code 0.
        if (!string.IsNullOrWhiteSpace(Value.CityName) && Value.CountryCode != 0)
        {
            builder.AddContent(3, Value.CityName + ", ");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "b-dg7scq9zq7");
            builder.AddContent(6, CountryUtility.GetCountryName(Value.CountryCode));
            builder.CloseElement();
        }
        else if (string.IsNullOrWhiteSpace(Value.CityName))
        {
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "b-dg7scq9zq7");
            builder.AddContent(9, CountryUtility.GetCountryName(Value.CountryCode));
            builder.CloseElement();
        }
        else if (Value.CountryCode == 0)
        {
            builder.AddContent(10, Value.CityName);
        }

        builder.CloseElement();
    }
}
