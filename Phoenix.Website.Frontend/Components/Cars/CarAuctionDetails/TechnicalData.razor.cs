/*
 * Renders a listing's technical data panel. A header shows the vehicle identifier and an optional
 * Carfax icon, and a three-column list of data items follows for the seller and the vehicle. Most
 * rows appear only when their source field is non-empty, positive or not a catch-all value; seller
 * type and location always appear. Clicking the Carfax icon opens the listing's Carfax URL in a
 * new window through JS interop, then reports the view to the listing service using the listing
 * id. Seller defaults to an empty user, so by default the seller row is skipped.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Phoenix.Base.Shared;
using Phoenix.Common.Enums;
using Phoenix.Core.Entities.Implementations.Listings.Vehicles;
using Phoenix.Listings.Contracts.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class TechnicalData : ComponentBase
{
    [Parameter, EditorRequired]
    public required ListingDto Listing { get; set; }

    /// <summary>
    /// The default user has a blank Username, which hides the seller row.
    /// </summary>
    [Parameter]
    public PublicUserDto Seller { get; set; } = new();

    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    private IListingService ListingService { get; set; } = null!;

    /// <summary>
    /// The URL is opened first and the view reported second. If the window.open interop call
    /// throws, the report is never made. Because this runs through an EventCallback, the component
    /// rerenders after the task completes.
    /// </summary>
    private async Task HandleCarfaxClickAsync()
    {
        await jsRuntime.InvokeVoidAsync("window.open", Listing.Public.CarfaxURL);
        await ListingService.ReportCarfaxViewAsync(Listing.Id);
    }

    [Inject]
    private IJSRuntime jsRuntime { get; set; } = null!;

    /// <summary>
    /// Sequence numbers are fixed per call site so Blazor can diff frames between renders; each new
    /// frame needs its own unused number.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "technical-data-container");
        __builder.AddAttribute(2, "xmlns", "http://www.w3.org/1999/html");
        __builder.AddAttribute(3, "b-0dayia0jcl");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "header d-flex align-items-center justify-content-between");
        __builder.AddAttribute(6, "b-0dayia0jcl");
        __builder.AddMarkupContent(7, "<h2 class=\"heading-2\" b-0dayia0jcl>Technical Data</h2>");
        // The whole identifier block, including the Carfax icon, is left out when the
        // identification number is null, empty or whitespace. A Carfax URL alone therefore never
        // shows the icon.
        if (!string.IsNullOrWhiteSpace(Listing.Public.IdentificationNumber))
        {
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "vin");
            __builder.AddAttribute(10, "b-0dayia0jcl");
            // Only the VINNumber type gets the "VIN:" label; every other identification type falls
            // back to "Chassis No:".
            if (Listing.Public.IdentificationType == VehicleIdentificationType.VINNumber)
            {
                __builder.OpenElement(11, "div");
                __builder.AddAttribute(12, "class", "hint");
                __builder.AddAttribute(13, "b-0dayia0jcl");
                __builder.AddMarkupContent(14, "\n\t\t\t\t\t\tVIN: ");
                __builder.OpenElement(15, "span");
                __builder.AddAttribute(16, "class", "wrapper");
                __builder.AddAttribute(17, "b-0dayia0jcl");
                __builder.OpenElement(18, "span");
                __builder.AddAttribute(19, "b-0dayia0jcl");
                __builder.AddContent(20, Listing.Public.IdentificationNumber);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "hint");
                __builder.AddAttribute(23, "b-0dayia0jcl");
                __builder.AddMarkupContent(24, "\n\t\t\t\t\t\tChassis No: ");
                __builder.OpenElement(25, "span");
                __builder.AddAttribute(26, "class", "wrapper");
                __builder.AddAttribute(27, "b-0dayia0jcl");
                __builder.OpenElement(28, "span");
                __builder.AddAttribute(29, "b-0dayia0jcl");
                __builder.AddContent(30, Listing.Public.IdentificationNumber);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // The icon is drawn only when the Carfax URL has non-whitespace text, so the click
            // handler never opens a blank URL.
            if (!string.IsNullOrWhiteSpace(Listing.Public.CarfaxURL))
            {
                __builder.OpenComponent<Image>(31);
                __builder.AddComponentParameter(32, "OnClick", (object)EventCallback.Factory.Create(this, HandleCarfaxClickAsync));
                __builder.AddComponentParameter(33, "Src", "/Assets/Icons/carfax.svg");
                __builder.AddComponentParameter(34, "ClassName", "cursor-pointer");
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.AddMarkupContent(35, "\n\n\t");
        __builder.OpenElement(36, "div");
        __builder.AddAttribute(37, "class", "data-list three-column technical-data");
        __builder.AddAttribute(38, "b-0dayia0jcl");
        // The seller row passes the whole Seller object to MentionView, not just the name.
        if (!string.IsNullOrWhiteSpace(Seller.Username))
        {
            __builder.OpenElement(39, "div");
            __builder.AddAttribute(40, "class", "data-item");
            __builder.AddAttribute(41, "b-0dayia0jcl");
            __builder.AddMarkupContent(42, "<div class=\"title\" b-0dayia0jcl>Seller:</div>\n\t\t\t\t");
            __builder.OpenElement(43, "div");
            __builder.AddAttribute(44, "class", "value");
            __builder.AddAttribute(45, "b-0dayia0jcl");
            __builder.OpenComponent<MentionView>(46);
            __builder.AddComponentParameter(47, "UserDto", Seller);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        __builder.OpenComponent<DataItem>(48);
        __builder.AddComponentParameter(49, "Title", "Seller Type:");
        // The legal entity type maps to a label: Dealer, Private Party or OEM. Any other value
        // reads "Other".
        __builder.AddComponentParameter(50, "Value", Listing.Public.LegalEntityType == LegalEntityType.Dealer
            ? "Dealer"
            : Listing.Public.LegalEntityType == LegalEntityType.Private
                ? "Private Party"
                : Listing.Public.LegalEntityType == LegalEntityType.Oem ? "OEM" : "Other");
        __builder.CloseComponent();
        if (!string.IsNullOrEmpty(Listing.Public.Exterior))
        {
            __builder.OpenComponent<DataItem>(51);
            __builder.AddComponentParameter(52, "Title", "Exterior:");
            __builder.AddComponentParameter(53, "Value", Listing.Public.Exterior);
            __builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(Listing.Public.Interior))
        {
            __builder.OpenComponent<DataItem>(54);
            __builder.AddComponentParameter(55, "Title", "Interior:");
            __builder.AddComponentParameter(56, "Value", Listing.Public.Interior);
            __builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(Listing.Public.Suspension))
        {
            __builder.OpenComponent<DataItem>(57);
            __builder.AddComponentParameter(58, "Title", "Suspension:");
            __builder.AddComponentParameter(59, "Value", Listing.Public.Suspension);
            __builder.CloseComponent();
        }
        // Zero or negative lot numbers hide the row.
        if (Listing.Public.LotNumber > 0L)
        {
            __builder.OpenComponent<DataItem>(60);
            __builder.AddComponentParameter(61, "Title", "Lot#:");
            __builder.AddComponentParameter(62, "Value", Listing.Public.LotNumber.ToString());
            __builder.CloseComponent();
        }
        __builder.OpenComponent<DataItem>(63);
        __builder.AddComponentParameter(64, "Title", "Location:");
        // Location is always rendered; ListingLocationView.AsText turns the address into its
        // display text.
        __builder.AddComponentParameter(65, "Value", ListingLocationView.AsText(Listing.Public.Address));
        __builder.CloseComponent();
        // Mileage shows only for a non-zero usage value. N0 rounds to whole numbers with culture
        // grouping, so 12345.6 in an en-US culture with unit text "mi" gives "12,346 mi". " Shown
        // - TMU" is appended when IsTotalUsageUnknown is set.
        if (Listing.Public.Usage.Value != decimal.Zero)
        {
            if (!string.IsNullOrWhiteSpace(Listing.Public.Usage.Value.ToString()))
            {
                __builder.OpenComponent<DataItem>(66);
                __builder.AddComponentParameter(67, "Title", "Mileage:");
                __builder.AddComponentParameter(68, "Value", $"{Listing.Public.Usage.Value:N0} {Listing.Public.Usage.Unit}" + (Listing.Public.IsTotalUsageUnknown ? " Shown - TMU" : ""));
                __builder.CloseComponent();
            }
        }
        if (!string.IsNullOrEmpty(Listing.Public.Engine))
        {
            __builder.OpenComponent<DataItem>(69);
            __builder.AddComponentParameter(70, "Title", "Engine:");
            __builder.AddComponentParameter(71, "Value", Listing.Public.Engine);
            __builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(Listing.Public.Brakes))
        {
            __builder.OpenComponent<DataItem>(72);
            __builder.AddComponentParameter(73, "Title", "Brake:");
            __builder.AddComponentParameter(74, "Value", Listing.Public.Brakes);
            __builder.CloseComponent();
        }
        // Both brand and model must be non-empty; a listing with only one of them gets no
        // make/model row.
        if (!string.IsNullOrEmpty(Listing.Public.BrandName) && !string.IsNullOrEmpty(Listing.Public.ModelName))
        {
            __builder.OpenComponent<DataItem>(75);
            __builder.AddComponentParameter(76, "Title", "Vehicle Make / Model:");
            __builder.AddComponentParameter(77, "Value", Listing.Public.BrandName + " " + Listing.Public.ModelName);
            __builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(Listing.Public.EngineNumber))
        {
            __builder.OpenComponent<DataItem>(78);
            __builder.AddComponentParameter(79, "Title", "Engine No..:");
            __builder.AddComponentParameter(80, "Value", Listing.Public.EngineNumber);
            __builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(Listing.Public.Power))
        {
            __builder.OpenComponent<DataItem>(81);
            __builder.AddComponentParameter(82, "Title", "Power:");
            __builder.AddComponentParameter(83, "Value", Listing.Public.Power);
            __builder.CloseComponent();
        }
        // The model text is labelled by TransmissionType. Any type other than Transmission or
        // Transaxle shows no row even when a model is given.
        if (!string.IsNullOrWhiteSpace(Listing.Public.TransaxleModel))
        {
            if (Listing.Public.TransmissionType == VehicleTransmissionType.Transmission)
            {
                __builder.OpenComponent<DataItem>(84);
                __builder.AddComponentParameter(85, "Title", "Transmission Model:");
                __builder.AddComponentParameter(86, "Value", Listing.Public.TransaxleModel);
                __builder.CloseComponent();
            }
            else if (Listing.Public.TransmissionType == VehicleTransmissionType.Transaxle)
            {
                __builder.OpenComponent<DataItem>(87);
                __builder.AddComponentParameter(88, "Title", "Transaxle Model:");
                __builder.AddComponentParameter(89, "Value", Listing.Public.TransaxleModel);
                __builder.CloseComponent();
            }
        }
        // The drive orientation is shown as its enum name and is hidden only for Other.
        if (Listing.Public.DriveOrientation != DriveOrientation.Other)
        {
            __builder.OpenComponent<DataItem>(90);
            __builder.AddComponentParameter(91, "Title", "Drive Orientation:");
            __builder.AddComponentParameter(92, "Value", Listing.Public.DriveOrientation.ToString());
            __builder.CloseComponent();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
