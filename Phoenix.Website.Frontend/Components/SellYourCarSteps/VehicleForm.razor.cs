/*
 * Renders the vehicle section of the step-one form as a series of form-grid rows: make and model,
 * year and VIN, mileage with expected price and currency, then location, postal code, notes and
 * photo upload. Each input sits inside a FormField that receives an expression pointing at a
 * member of the Model passed in by the parent, so every value is held in that SubmissionDto. For
 * its lifetime, the component subscribes to window resize events and re-renders on each one. When
 * the user picks the item's country, it also copies that country into the ownership issue country.
 * Every element carries the CssScope attribute so that scoped styles apply.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Files;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps;
/// <summary>
/// Part of SellYourcarPage - Step 1
/// Contains all vehicle fields
/// </summary>
public class VehicleForm : ComponentBase, IDisposable
{
    /// <summary>
    /// Scoped-style marker added as a valueless attribute to each element built here. The same text
    /// is embedded in the static markup strings, so the constant and those strings must change
    /// together or the styles stop matching part of the output.
    /// </summary>
    private const string CssScope = "b-mbgh1shm4k";

    [Parameter]
    public required SubmissionDto Model { get; set; }

    /// <summary>
    /// Forwarded only to the make input, the first field in the form.
    /// </summary>
    [Parameter]
    public bool AutoFocus { get; set; }

    /// <summary>
	/// Key to identify the file area
	/// </summary>
	[SupplyParameterFromQuery(Name = "key")]
    public string Key { get; set; } = "";

    /// <summary>
    /// Set by dependency injection before OnInitialized runs, which is why it can be declared with
    /// null! here.
    /// </summary>
    [Inject]
    protected IDOMWindowService DOMWindowService { get; set; } = null!;

    /// <summary>
    /// Subscribes once per component instance. Dispose removes the same handler.
    /// </summary>
    protected override void OnInitialized()
    {
        DOMWindowService.OnResize += DOMWindowService_OnResize;
    }

    /// <summary>
    /// Without this, the service keeps a reference to the handler, and through it to the component,
    /// and goes on calling StateHasChanged for a component that has left the page.
    /// </summary>
    public void Dispose()
    {
        DOMWindowService.OnResize -= DOMWindowService_OnResize;
    }

    /// <summary>
	/// On window resize -> Rerenders the page
	/// </summary>
	private void DOMWindowService_OnResize()
    {
        // Rebuilds the whole render tree so child components render again after the window size
        // changes.
        StateHasChanged();
    }

    /// <summary>
    /// Runs when the location country select changes, passed in as that select's OnChange callback.
    /// </summary>
    private void HandleItemAddressCountryChange(InputChangeEventArgs<Phoenix.Common.Enums.CountryCode> args)
    {
        // Changes not made by the user (ByUser false) leave IssueCountry untouched, so only an
        // explicit choice overwrites it.
        if (!args.ByUser)
        {
            return;
        }

        // Reads the country from the model rather than from args, so it copies whatever
        // ItemAddress.CountryCode holds when the callback runs. Picking a country therefore sets
        // the issue country to that same code.
        Model.Ownership.IssueCountry = Model.Ownership.ItemAddress.CountryCode;
    }

    /// <summary>
    /// Sequence numbers run from 0 to 155 in source order, continuing through the nested
    /// ChildContent fragments. The renderer matches frames between renders by these constants, so
    /// any added element needs a new, unique number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"head mb-3\" b-mbgh1shm4k><h1 b-mbgh1shm4k><span b-mbgh1shm4k>Vehicle</span></h1></div>\n");

        // Make and model
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "form-grid sm-form-item-span-2 pt-0");
        // AddAttribute with only a name renders the CssScope text as a valueless attribute, the
        // same form used on every element opened below.
        builder.AddAttribute(3, CssScope);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "form-item");
        builder.AddAttribute(6, CssScope);
        builder.OpenComponent<FormField>(7);
        // Passed as an expression, not a value, so FormField receives the member of Model it is
        // bound to.
        builder.AddComponentParameter(8, "Property", (Expression<Func<object>>)(() => Model.Vehicle.Make));
        builder.AddComponentParameter(9, "TestId", "vehicle-make-input-wrapper-short");
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(11, "<label b-mbgh1shm4k>Vehicle make *</label>\n\t\t\t");
            content.OpenComponent<TextInput>(12);
            // The AutoFocus parameter reaches only this input, so any requested focus lands on the
            // make field.
            content.AddComponentParameter(13, "AutoFocus", AutoFocus);
            content.AddComponentParameter(14, "TestId", "vehicle-make-input-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(15, "\n\t");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, CssScope);
        builder.OpenComponent<FormField>(18);
        builder.AddComponentParameter(19, "Property", (Expression<Func<object>>)(() => Model.Vehicle.Model));
        builder.AddComponentParameter(20, "TestId", "vehicle-model-input-wrapper-short");
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(22, "<label b-mbgh1shm4k>Vehicle model *</label>\n\t\t\t");
            content.OpenComponent<TextInput>(23);
            content.AddComponentParameter(24, "TestId", "vehicle-model-input-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Year and VIN
        builder.AddMarkupContent(25, "\n");
        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "form-grid sm-form-item-span-2 pt-0");
        builder.AddAttribute(28, CssScope);

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "form-item");
        builder.AddAttribute(31, CssScope);
        builder.OpenComponent<FormField>(32);
        builder.AddComponentParameter(33, "Property", (Expression<Func<object>>)(() => Model.Vehicle.Year));
        builder.AddComponentParameter(34, "TestId", "vehicle-year-input-wrapper-short");
        builder.AddAttribute(35, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(36, "<label b-mbgh1shm4k>Vehicle year *</label>\n\t\t\t");
            content.OpenComponent<TextInput>(37);
            content.AddComponentParameter(38, "TestId", "vehicle-year-input-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(39, "\n\t");
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, CssScope);
        builder.OpenComponent<FormField>(42);
        builder.AddComponentParameter(43, "Property", (Expression<Func<object>>)(() => Model.Vehicle.VINOrChassisNo));
        builder.AddComponentParameter(44, "TestId", "vin-input-wrapper-short");
        builder.AddAttribute(45, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(46, "<label b-mbgh1shm4k>VIN or Chassis No.</label>\n\t\t\t");
            content.OpenComponent<TextInput>(47);
            content.AddComponentParameter(48, "TestId", "vin-input-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Mileage, expected price and currency
        builder.AddMarkupContent(49, "\n");
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "form-grid sm-form-item-span-2 pt-0");
        builder.AddAttribute(52, CssScope);

        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class");
        builder.AddAttribute(55, CssScope);
        builder.OpenComponent<FormField>(56);
        // Mileage binds to EngineUsage. ShowsHours is set to true below to match the label's
        // "Hours on engine".
        builder.AddComponentParameter(57, "Property", (Expression<Func<object>>)(() => Model.Vehicle.EngineUsage));
        builder.AddComponentParameter(58, "TestId", "mileage-input-wrapper-short");
        builder.AddAttribute(59, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(60, "<label b-mbgh1shm4k>Mileage or Hours on engine</label>\n\t\t\t");
            content.OpenElement(61, "div");
            content.AddAttribute(62, "class", "d-block d-sm-block gap-3 mileage");
            content.AddAttribute(63, CssScope);
            content.OpenComponent<DistanceInput>(64);
            content.AddComponentParameter(65, "ClassName", "no-icon flex-1");
            content.AddComponentParameter(66, "TestId", "mileage-input-inner-wrapper-short");
            content.AddComponentParameter(67, "ShowsHours", true);
            content.CloseComponent();
            content.AddMarkupContent(68, "\n\t\t\t\t");
            content.OpenElement(69, "div");
            content.AddAttribute(70, "class", "tips p-0");
            content.AddAttribute(71, CssScope);
            content.OpenComponent<ImageWithText>(72);
            content.AddComponentParameter(73, "ClassName", "tip yellow");
            content.CloseComponent();
            content.CloseElement();
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(74, "\n\t");
        builder.OpenElement(75, "div");
        // A nested single-column grid holds one form-item, inside which price and currency sit as
        // two sub-items.
        builder.AddAttribute(76, "class", "form-grid one-column pt-0");
        builder.AddAttribute(77, CssScope);
        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "form-item");
        builder.AddAttribute(80, CssScope);

        builder.OpenElement(81, "div");
        builder.AddAttribute(82, "class", "form-sub-item expected-price flex-1");
        builder.AddAttribute(83, CssScope);
        builder.OpenComponent<FormField>(84);
        // Price and currency bind to Model.Preferences rather than Model.Vehicle, although they
        // appear in the vehicle section.
        builder.AddComponentParameter(85, "Property", (Expression<Func<object>>)(() => Model.Preferences.ExpectedPrice));
        builder.AddComponentParameter(86, "TestId", "expected-price-input-wrapper-short");
        builder.AddAttribute(87, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(88, "<label b-mbgh1shm4k>Expected Price</label>\n\t\t\t\t\t");
            content.OpenComponent<NumberInput>(89);
            content.AddComponentParameter(90, "TestId", "expected-price-input-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(91, "\n\t\t\t");
        builder.OpenElement(92, "div");
        builder.AddAttribute(93, "class", "form-sub-item currency");
        builder.AddAttribute(94, CssScope);
        builder.OpenComponent<FormField>(95);
        builder.AddComponentParameter(96, "Property", (Expression<Func<object>>)(() => Model.Preferences.CurrencyCode));
        builder.AddComponentParameter(97, "TestId", "currency-select-wrapper-short");
        builder.AddAttribute(98, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(99, "<label b-mbgh1shm4k>Currency</label>\n\t\t\t\t\t");
            content.OpenComponent<CurrencySelect>(100);
            content.AddComponentParameter(101, "TestId", "currency-dropdown-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Location, notes and photos
        builder.AddMarkupContent(102, "\n");
        builder.OpenElement(103, "div");
        builder.AddAttribute(104, "class", "form-grid sm-form-item-span-2 pt-0");
        builder.AddAttribute(105, CssScope);

        builder.OpenElement(106, "div");
        builder.AddAttribute(107, "class", "form-item label");
        builder.AddAttribute(108, CssScope);
        builder.OpenComponent<FormField>(109);
        // Bound to the item address country. Its OnChange below feeds
        // HandleItemAddressCountryChange, which may also update Ownership.IssueCountry.
        builder.AddComponentParameter(110, "Property", (Expression<Func<object>>)(() => Model.Ownership.ItemAddress.CountryCode));
        builder.AddComponentParameter(111, "TestId", "where-is-car-located-select-wrapper-short");
        builder.AddAttribute(112, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(113, "<label b-mbgh1shm4k>Where is the car located?</label>\n\t\t\t");
            content.OpenComponent<CountrySelect>(114);
            // Creating the callback with this as receiver makes the renderer re-render this
            // component after the handler runs, so the change to IssueCountry is reflected.
            content.AddComponentParameter(115, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<Phoenix.Common.Enums.CountryCode>>(this, HandleItemAddressCountryChange));
            content.AddComponentParameter(116, "TestId", "country-dropdown-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(117, "\n\t");
        builder.OpenElement(118, "div");
        builder.AddAttribute(119, CssScope);
        builder.OpenComponent<FormField>(120);
        builder.AddComponentParameter(121, "Property", (Expression<Func<object>>)(() => Model.Ownership.ItemAddress.PostalCode));
        builder.AddComponentParameter(122, "TestId", "postal-input-wrapper-short");
        builder.AddAttribute(123, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(124, "<label b-mbgh1shm4k>Postal / Zip Code</label>\n\t\t\t");
            content.OpenComponent<TextInput>(125);
            content.AddComponentParameter(126, "TestId", "postal-input-short");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(127, "\n\t");
        builder.OpenElement(128, "div");
        builder.AddAttribute(129, "class", "form-item span-2");
        builder.AddAttribute(130, CssScope);
        builder.OpenComponent<FormField>(131);
        // Free-text notes are stored in ServiceWorkInformation. The placeholder lists the kinds of
        // detail expected.
        builder.AddComponentParameter(132, "Property", (Expression<Func<object>>)(() => Model.Vehicle.ServiceWorkInformation));
        builder.AddComponentParameter(133, "TestId", "restoration-input-wrapper-short");
        builder.AddAttribute(134, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(135, "<label b-mbgh1shm4k>Notes</label>\n\t\t\t");
            content.OpenComponent<TextAreaInput>(136);
            content.AddComponentParameter(137, "TestId", "restoration-input-short");
            content.AddComponentParameter(138, "PlaceholderText", "Exterior color, interior color, condition, service history, ownership history, modifications, accompanying items, etc.");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(139, "\n\t");
        builder.OpenElement(140, "div");
        builder.AddAttribute(141, "class", "form-item flex-column span-2 gap-0");
        builder.AddAttribute(142, CssScope);
        builder.OpenComponent<FormField>(143);
        // FormField binds Model.Media.Images, while the upload itself is configured through Key,
        // ClientType and AcceptedFiles below.
        builder.AddComponentParameter(144, "Property", (Expression<Func<object>>)(() => Model.Media.Images));
        builder.AddComponentParameter(145, "TestId", "upload-photos-input-wrapper-short");
        builder.AddAttribute(146, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(147, "<label b-mbgh1shm4k>Please submit a few clear photos of your car</label>\n\t\t\t");
            content.OpenElement(148, "div");
            content.AddAttribute(149, "class", "file-area-wrapper mb-3");
            content.AddAttribute(150, CssScope);
            content.OpenComponent<MultipleFilesInput>(151);
            // Key comes from the page's key query parameter via SupplyParameterFromQuery on the
            // property.
            content.AddComponentParameter(152, "Key", Key);
            // Passes the client type itself, not an instance.
            content.AddComponentParameter(153, "ClientType", typeof(SellYourCarClient));
            content.AddComponentParameter(154, "TestId", "vehicle-registration-document-and-owners-ID-short");
            // Extensions are passed as one comma-separated string. Documents (.txt, .pdf) are
            // listed alongside the image types.
            content.AddComponentParameter(155, "AcceptedFiles", ".jpeg, .jpg, .png, .txt, .pdf");
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the last form-grid row. Every OpenElement and OpenComponent above has its
        // matching Close before this point.
        builder.CloseElement();
    }
}
