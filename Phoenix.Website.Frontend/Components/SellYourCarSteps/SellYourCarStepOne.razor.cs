/*
 * Builds the first step of a sell-your-car form by writing a Blazor render tree by hand. The step
 * holds a private/dealer choice, then either the private or the dealer contact block, an optional
 * contact-person area, location and ownership fields, and a document upload. Each field sits
 * inside a FormField component that gets a property expression on Model, and four of those
 * FormField instances are captured so the change handlers can push values into them. A country
 * chosen by the user flows down a chain (main phone, contact country, contact phone, car location,
 * title country) into every later field the user has not yet edited directly. The component
 * subscribes to UserService's change event when it initializes, re-renders whenever that event
 * fires, and unsubscribes when disposed.
 */
using System.Linq.Expressions;
using Phoenix.Base.Frontend.Components.Effects;
using Phoenix.Base.Frontend.Components.Files;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Base.Frontend.Components.Toggles;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps;

public class SellYourCarStepOne : ComponentBase, IDisposable
{
    /// <summary>
    /// Bare attribute with no value, put on every element and written into every markup string so
    /// the component's scoped CSS selectors match this output.
    /// </summary>
    private const string CssScope = "b-ocbmyx587t";
    private const string EmailPlaceholder = "johndoe@mail.example";

    /// <summary>
    /// These hold the FormField instances captured through AddComponentReferenceCapture during
    /// rendering, and they stay null until that render has happened. The handlers dereference them
    /// with ! and call Apply on them, so a handler that runs before its target field has been
    /// rendered throws.
    /// </summary>
    private FormField? _contactCountryFormField;
    private FormField? _contactPersonPhoneFormField;
    private FormField? _itemCountryFormField;
    private FormField? _issueCountryFormField;

    /// <summary>
    /// Each flag becomes true the first time the user changes that field directly, and nothing in
    /// this class resets it. Once a flag is set, changes to fields earlier in the chain stop
    /// overwriting that field.
    /// </summary>
    private bool _isContactCountryChanged;
    private bool _isContactPersonPhoneChanged;
    private bool _isItemCountryChanged;
    private bool _isIssueCountryChanged;

    /// <summary>
    /// The handlers change this object in place. BuildRenderTree reads it again on every render to
    /// choose branches and the expand state.
    /// </summary>
    [Parameter]
    public required SubmissionDto Model { get; set; }

    [Inject]
    protected UserService UserService { get; set; } = default!;

    /// <summary>
    /// Set only in OnInitialized, to true when a user is present. It is passed to the phone and
    /// e-mail inputs of the private contact block only.
    /// </summary>
    private bool IsReadOnly { get; set; }
    
    private bool IsDisabled { get; set; }

	/// <summary>
	/// Filled from the "key" query-string parameter and handed unchanged to MultipleFilesInput. It
	/// stays empty when the query string has no such parameter.
	/// </summary>
	[SupplyParameterFromQuery(Name = "key")] 
	public string Key { get; set; } = "";
	
    /// <summary>
    /// The subscription made here is removed in Dispose. Without that, UserService would keep a
    /// reference to this component and keep calling StateHasChanged on it after it has gone.
    /// </summary>
    protected override void OnInitialized()
    {
        UserService.OnUserChanged += UserService_OnUserChanged;

        IsReadOnly = UserService.User is not null;
        IsDisabled = UserService.User is not null;
    }

    public void Dispose()
    {
        UserService.OnUserChanged -= UserService_OnUserChanged;
    }

    /// <summary>
    /// Re-renders so the tree is built again from the current Model after the user changes.
    /// </summary>
    private void UserService_OnUserChanged()
    {
        StateHasChanged();
    }
    
    /// <summary>
    /// The body is empty, but the EventCallback is created with this component as receiver, so
    /// Blazor re-renders the component after calling it. That re-render checks LegalEntityType
    /// again and swaps the private and dealer contact blocks.
    /// </summary>
    private void HandleLegalEntityTypeChange(InputChangeEventArgs<LegalEntityType> args)
    {
        
    }

    /// <summary>
    /// Changes that are not marked as made by the user are ignored, so only direct edits start the
    /// chain. Example: the user picks a phone number with country DE and no flags are set. Contact
    /// country, contact phone country and prefix, car location country and title country all become
    /// DE, and each change is pushed into its captured FormField.
    /// </summary>
    private void HandlePhoneChange(InputChangeEventArgs<PhoneNumber> args)
    {
        if (!args.ByUser)
            return;

        // This handler never sets _isContactCountryChanged, so the phone keeps driving the contact
        // country until the user picks that country directly.
        if (!_isContactCountryChanged)
        {
            Model.Contact.Address.CountryCode = Model.Contact.Phone.CountryCode;
            _contactCountryFormField!.Apply(Model.Contact.Address.CountryCode, true);
        }

        if (!_isContactPersonPhoneChanged)
        {
            Model.Contact.ContactPhone.CountryCode = Model.Contact.Phone.CountryCode;
            // Finds the dial prefix for the copied country. First throws if
            // CountryData.countryDataList has no entry for that code.
            Model.Contact.ContactPhone.Prefix = CountryData.countryDataList
                .First(x => x.CountryCode == Model.Contact.ContactPhone.CountryCode).PhonePrefix;
            _contactPersonPhoneFormField!.Apply(Model.Contact.ContactPhone, true);
        }

        if (!_isItemCountryChanged)
        {
            Model.Ownership.ItemAddress.CountryCode = Model.Contact.Phone.CountryCode;
            _itemCountryFormField!.Apply(Model.Ownership.ItemAddress.CountryCode, true);
        }

        if (!_isIssueCountryChanged)
        {
            Model.Ownership.IssueCountry = Model.Contact.Phone.CountryCode;
            _issueCountryFormField!.Apply(Model.Ownership.IssueCountry, true);
        }
    }

    /// <summary>
    /// Marks the contact country as chosen by the user, so later phone changes no longer overwrite
    /// it. It then passes the new address country to the contact phone, the car location and the
    /// title country, each only while that field is unflagged.
    /// </summary>
    private void HandleContactCountryChange(InputChangeEventArgs<CountryCode> args)
    {
        if (!args.ByUser)
            return;

        _isContactCountryChanged = true;

        if (!_isContactPersonPhoneChanged)
        {
            // The contact phone gets both the country and the matching prefix, so the displayed
            // prefix stays consistent with the chosen country.
            Model.Contact.ContactPhone.CountryCode = Model.Contact.Address.CountryCode;
            Model.Contact.ContactPhone.Prefix = CountryData.countryDataList
                .First(x => x.CountryCode == Model.Contact.ContactPhone.CountryCode).PhonePrefix;
            _contactPersonPhoneFormField!.Apply(Model.Contact.ContactPhone, true);
        }

        if (!_isItemCountryChanged)
        {
            Model.Ownership.ItemAddress.CountryCode = Model.Contact.Address.CountryCode;
            _itemCountryFormField!.Apply(Model.Ownership.ItemAddress.CountryCode, true);
        }

        if (!_isIssueCountryChanged)
        {
            Model.Ownership.IssueCountry = Model.Contact.Address.CountryCode;
            _issueCountryFormField!.Apply(Model.Ownership.IssueCountry, true);
        }
    }

    /// <summary>
    /// Only the car location and title country lie after the contact phone in the chain. The
    /// contact address country is left as it is.
    /// </summary>
    private void HandleContactPhoneChange(InputChangeEventArgs<PhoneNumber> args)
    {
        if (!args.ByUser)
            return;

        _isContactPersonPhoneChanged = true;

        if (!_isItemCountryChanged)
        {
            Model.Ownership.ItemAddress.CountryCode = Model.Contact.ContactPhone.CountryCode;
            _itemCountryFormField!.Apply(Model.Ownership.ItemAddress.CountryCode, true);
        }

        if (!_isIssueCountryChanged)
        {
            Model.Ownership.IssueCountry = Model.Contact.ContactPhone.CountryCode;
            _issueCountryFormField!.Apply(Model.Ownership.IssueCountry, true);
        }
    }

    /// <summary>
    /// Last link with a follower: the car location country goes into the title country unless the
    /// user has set the title country already.
    /// </summary>
    private void HandleItemAddressCountryChange(InputChangeEventArgs<CountryCode> args)
    {
        if (!args.ByUser)
            return;

        _isItemCountryChanged = true;

        if (!_isIssueCountryChanged)
        {
            Model.Ownership.IssueCountry = Model.Ownership.ItemAddress.CountryCode;
            _issueCountryFormField!.Apply(Model.Ownership.IssueCountry, true);
        }
    }

    /// <summary>
    /// End of the chain. This only records that the user chose the title country, so nothing
    /// upstream replaces it later.
    /// </summary>
    private void HandleIssueCountryChange(InputChangeEventArgs<CountryCode> args)
    {
        if (!args.ByUser)
            return;

        _isIssueCountryChanged = true;
    }

    /// <summary>
    /// Sequence numbers are fixed literals in separate bands (header 0–19, private contact 100s,
    /// dealer 300s, checkbox 500s, location 530–609). The helpers use offsets up to +10 from the
    /// number they get, so fields spaced 10 apart never collide. Blazor diffs by these numbers, so
    /// each position must keep the same number on every render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "step-container one pb-0");
        builder.AddAttribute(2, "data-testid", "step-one-wrapper");
        builder.AddAttribute(3, CssScope);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "step-content");
        builder.AddAttribute(6, "data-testid", "sell-your-vehicle-step-one-wrapper");
        builder.AddAttribute(7, CssScope);

        // Markup strings are inserted as raw HTML, so the scope attribute is written into them by
        // hand.
        builder.AddMarkupContent(8,
            $"<div class=\"head mb-3\" {CssScope}><h1 {CssScope}><span {CssScope}>General</span> Information</h1>\n" +
            $"<p class=\"p-0 mb-0\" {CssScope}>Please provide basic information about you and your vehicle</p></div>\n");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "sell-your-vehicle-element mb-4");
        builder.AddAttribute(11, "data-testid", "private-or-dealer-wrapper");
        builder.AddAttribute(12, CssScope);

        // This div is not closed after the FormField below. It stays open around the contact
        // block, the checkbox and the contact-person area, and is closed only after the
        // ExpandArea.
        OpenBlock(builder, 13, "form-item label span-2");
        OpenFormField(builder, 16, () => Model.Contact.LegalEntityType, "choose-private-or-dealer-option-wrapper");
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(0, Label("You are"));
            content.OpenComponent<Selects.LegalEntityTypeSelect>(1);
            content.AddComponentParameter(2, "OnChange",
                EventCallback.Factory.Create<InputChangeEventArgs<LegalEntityType>>(this, HandleLegalEntityTypeChange));
            content.CloseComponent();
        }));
        // Closes only the FormField. The span-2 div opened above is still open.
        builder.CloseComponent();

        // Only one of the two blocks is in the tree at a time. The private block uses sequences
        // 100–190 and the dealer block 300–430, so Blazor treats a switch as replacing content
        // rather than updating it.
        if (Model.Contact.LegalEntityType == LegalEntityType.Private)
            BuildPrivateContact(builder);
        else
            BuildDealerContact(builder);

        // Opens a div and a FormField that the CloseComponent and CloseElement after the lambda
        // close again.
        OpenBlock(builder, 500, "form-item checkbox bg-transparent");
        OpenFormField(builder, 503, () => Model.Contact.IsContactPersonSame, null);
        builder.AddAttribute(506, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Checkbox>(0);
            // StateHasChanged is used as the callback, so ticking the box only re-renders the
            // component. The re-render reads IsContactPersonSame again for the ExpandArea below.
            content.AddComponentParameter(1, "OnChange",
                EventCallback.Factory.Create<InputChangeEventArgs<bool>>(this, StateHasChanged));
            content.AddComponentParameter(2, "TestId", "checkbox-for-same-contact-person");
            content.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                text.AddMarkupContent(0, "The contact person is the same")));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<ExpandArea>(510);
        // Negated, so the contact-person fields are expanded only while the box says the contact
        // person is not the same.
        builder.AddComponentParameter(511, "IsExpanded", !Model.Contact.IsContactPersonSame);
        builder.AddComponentParameter(512, "TestId", "contact-person-is-not-the-same-wrapper");
        // BuildContactPerson becomes its own RenderFragment, so its sequence numbers start again
        // at 0 without clashing with this method's numbers.
        builder.AddAttribute(513, "ChildContent", (RenderFragment)BuildContactPerson);
        builder.CloseComponent();

        // Closes the span-2 div opened before the legal-entity field.
        builder.CloseElement();

        builder.AddMarkupContent(520,
            $"<div class=\"head mb-3 mt-5\" {CssScope}><h2 {CssScope}><span {CssScope}>Location</span> & Ownership</h2>\n" +
            $"<p class=\"p-0 mb-0\" {CssScope}>Where is the car located and who is the owner</p></div>\n");

        builder.OpenElement(530, "div");
        builder.AddAttribute(531, "class", "form-grid pt-0");
        builder.AddAttribute(532, "data-testid", "location-and-ownership-wrapper");
        builder.AddAttribute(533, CssScope);

        // The capture delegate gets the rendered FormField as object and stores it for the country
        // handlers. Car location and title country are the two ownership fields that the chain
        // writes to.
        AddField(builder, 540, "form-item label", () => Model.Ownership.ItemAddress.CountryCode,
            "where-is-car-located-select-wrapper",
            CountryField("Where is the car located?", HandleItemAddressCountryChange),
            value => _itemCountryFormField = (FormField)value);
        AddField(builder, 550, "form-item", () => Model.Ownership.ItemAddress.PostalCode, "postal-input-wrapper",
            TextField("Postal / Zip Code", "postal-input"));
        AddField(builder, 560, "form-item label", () => Model.Ownership.Status, "title-status-input-wrapper",
            TextField("Title / Ownership / Registration Status", "title-status-input",
                "Finance, Lease, Clean, Salvage, Lienholder, etc."));
        AddField(builder, 570, "form-item", () => Model.Ownership.NameOnTitle, "name-on-title-input-wrapper",
            TextField("Name on Title", "name-on-title-input"));
        AddField(builder, 580, "form-item label", () => Model.Ownership.IssueCountry,
            "country-where-title-is-used-select-wrapper",
            CountryField("Country where Title is issued", HandleIssueCountryChange),
            value => _issueCountryFormField = (FormField)value);
        AddField(builder, 590, "form-item", () => Model.Ownership.IssueStateName, "state-input-wrapper",
            TextField("State / Province / Region where Title is issued", "state-input"));

        builder.CloseElement();

        // The registration document and owner ID upload goes through MultipleFilesInput. That
        // input gets the query-string Key, the client type and the accepted extensions, and the
        // tip is shown beneath it.
        RenderFragment documents = content =>
        {
            content.AddMarkupContent(0, Label("Please provide vehicle registration document and the owners ID"));
            content.OpenElement(1, "div");
            content.AddAttribute(2, "class", "file-area-wrapper mb-3");
            content.AddAttribute(3, CssScope);
            content.OpenComponent<MultipleFilesInput>(4);
            content.AddComponentParameter(5, "Key", Key);
            content.AddComponentParameter(6, "ClientType", typeof(SellYourCarClient));
            content.AddComponentParameter(7, "TestId", "vehicle-registration-document-and-owners-ID");
            content.AddComponentParameter(8, "AcceptedFiles", ".jpeg, .jpg, .png, .txt, .pdf");
            content.CloseComponent();
            AddTip(content, 9, "tips mt-2 p-0",
                "Don't worry, your documents are safe. We are not sharing them with third-parties.");
            content.CloseElement();
        };
        // This field follows the closed form grid, so it sits inside the private-or-dealer wrapper
        // div and not inside the grid.
        AddField(builder, 600, "form-item flex-column span-2 gap-0", () => Model.Ownership.Documents,
            "upload-photos-input-wrapper", documents);

        // These three close the private-or-dealer wrapper, the step-content div and the section,
        // in that order.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Sequences run from 100 to 190. AddStateAndPostalCode at 180 uses up to 190, so any field
    /// added here must stay below 180 or move that call.
    /// </summary>
    private void BuildPrivateContact(RenderTreeBuilder builder)
    {
        OpenBlock(builder, 100, "form-grid pb-0");

        AddField(builder, 110, "form-item", () => Model.Contact.GivenNames, "given-names-input-wrapper",
            TextField("First Name *", "given-names-input", "John", autoFocus: true));
        AddField(builder, 120, "form-item", () => Model.Contact.LastName, "last-name-input-wrapper",
            TextField("Last Name *", "last-name-input", "Doe"));

        // Unlike the dealer phone, this input gets the current phone value and the read-only and
        // disabled flags.
        RenderFragment phone = content =>
        {
            content.AddMarkupContent(0, Label("Phone number *"));
            content.OpenComponent<PhoneNumberInput>(1);
            content.AddComponentParameter(2, "TestId", "phone-number-input");
            content.AddComponentParameter(3, "Value", Model.Contact.Phone);
            content.AddComponentParameter(4, "OnChange",
                EventCallback.Factory.Create<InputChangeEventArgs<PhoneNumber>>(this, HandlePhoneChange));
            content.AddComponentParameter(5, "IsReadOnly", IsReadOnly);
            content.AddComponentParameter(6, "IsDisabled", IsDisabled);
            content.CloseComponent();
        };
        AddField(builder, 130, "form-item label", () => Model.Contact.Phone, "phone-number-input-wrapper", phone);

        // The e-mail becomes read-only when a user was present at initialization.
        AddField(builder, 140, "form-item", () => Model.Contact.Email, "email-input-wrapper",
            TextField("E-mail *", "email-input", EmailPlaceholder, isReadOnly: IsReadOnly));
        AddField(builder, 150, "form-item", () => Model.Contact.Address.Line1, "address-input-wrapper",
            TextField("Address", "address-input"));
        AddField(builder, 160, "form-item", () => Model.Contact.Address.CityName, "city-input-wrapper",
            TextField("City", "city-input"));
        // The testId is null here, so this FormField gets no TestId parameter. The dealer version
        // passes "country-select-wrapper".
        AddField(builder, 170, "form-item label", () => Model.Contact.Address.CountryCode, null,
            CountryField("Country *", HandleContactCountryChange),
            value => _contactCountryFormField = (FormField)value);
        AddStateAndPostalCode(builder, 180);

        builder.CloseElement();
    }

    /// <summary>
    /// Sequences run from 300 to 430. The dealer phone and e-mail inputs get only a TestId and an
    /// OnChange handler.
    /// </summary>
    private void BuildDealerContact(RenderTreeBuilder builder)
    {
        OpenBlock(builder, 300, "form-grid pb-0 sm-form-item-span-2");

        AddField(builder, 310, "form-item", () => Model.Contact.CompanyName, "dealership-name-input-wrapper",
            TextField("Dealership Name *", "dealership-name-input", "Acme Inc."));
        // Empty form-item div with no field, taking the grid slot after the dealership name.
        builder.AddMarkupContent(320, $"<div class=\"form-item\" {CssScope}></div>\n");
        AddField(builder, 330, "form-item", () => Model.Contact.GivenNames, "dealership-given-names-input-wrapper",
            TextField("First Name *", "dealership-given-names-input"));
        AddField(builder, 340, "form-item", () => Model.Contact.LastName, "dealership-last-name-input-wrapper",
            TextField("Last Name *", "dealership-last-name-input"));
        AddField(builder, 350, "form-item", () => Model.Contact.Website, "website-input-wrapper",
            TextField("Website", "website-input", "https://"));

        // The tax input and its tip sit in one flex div, side by side on small-and-up screens and
        // stacked otherwise.
        RenderFragment taxNumber = content =>
        {
            content.AddMarkupContent(0, Label("Tax Number (VAT Number in EU)"));
            content.OpenElement(1, "div");
            content.AddAttribute(2, "class", "d-block d-sm-flex gap-3");
            content.AddAttribute(3, CssScope);
            content.OpenComponent<TextInput>(4);
            content.AddComponentParameter(5, "TestId", "tax-number-input");
            content.CloseComponent();
            AddTip(content, 6, "tips mt-2 mt-sm-0", "Will not be shown publicly");
            content.CloseElement();
        };
        AddField(builder, 360, "form-item", () => Model.Contact.TaxNumber, "tax-number-input-wrapper", taxNumber);

        // Goes to the same HandlePhoneChange as the private phone, so the country chain works for
        // both legal entity types.
        RenderFragment phone = content =>
        {
            content.AddMarkupContent(0, Label("Phone number *"));
            content.OpenComponent<PhoneNumberInput>(1);
            content.AddComponentParameter(2, "TestId", "phone-number-input");
            content.AddComponentParameter(3, "OnChange",
                EventCallback.Factory.Create<InputChangeEventArgs<PhoneNumber>>(this, HandlePhoneChange));
            content.CloseComponent();
        };
        AddField(builder, 370, "form-item label", () => Model.Contact.Phone, "phone-number-input-wrapper", phone);

        RenderFragment email = content =>
        {
            content.AddMarkupContent(0, Label("E-mail *"));
            content.OpenComponent<EmailInput>(1);
            content.AddComponentParameter(2, "TestId", "email-input");
            content.CloseComponent();
        };
        AddField(builder, 380, "form-item", () => Model.Contact.Email, "email-input-wrapper", email);

        AddField(builder, 390, "form-item", () => Model.Contact.Address.Line1, "address-input-wrapper",
            TextField("Address", "address-input"));
        AddField(builder, 400, "form-item", () => Model.Contact.Address.CityName, "city-input-wrapper",
            TextField("City", "city-input"));
        AddField(builder, 410, "form-item label", () => Model.Contact.Address.CountryCode, "country-select-wrapper",
            CountryField("Country *", HandleContactCountryChange),
            value => _contactCountryFormField = (FormField)value);
        AddStateAndPostalCode(builder, 420);

        builder.CloseElement();
    }

    /// <summary>
    /// Runs as the ExpandArea's ChildContent in its own fragment, so numbering starts again at 0.
    /// It captures the contact-phone FormField that the main-phone and contact-country handlers
    /// write to.
    /// </summary>
    private void BuildContactPerson(RenderTreeBuilder builder)
    {
        OpenBlock(builder, 0, "form-grid pt-0");

        AddField(builder, 10, "form-item", () => Model.Contact.ContactGivenNames, "contact-given-names-input-wrapper",
            TextField("Contact First Name", "contact-given-names-input"));
        AddField(builder, 20, "form-item", () => Model.Contact.ContactLastName, "contact-last-name-input-wrapper",
            TextField("Contact Last Name", "contact-last-name-input"));

        RenderFragment contactPhone = content =>
        {
            content.AddMarkupContent(0, Label("Contact Phone number"));
            content.OpenComponent<PhoneNumberInput>(1);
            content.AddComponentParameter(2, "TestId", "phone-number-input");
            content.AddComponentParameter(3, "OnChange",
                EventCallback.Factory.Create<InputChangeEventArgs<PhoneNumber>>(this, HandleContactPhoneChange));
            content.CloseComponent();
        };
        // HandleContactPhoneChange sets _isContactPersonPhoneChanged, which stops the main phone
        // and contact country from overwriting this number later.
        AddField(builder, 30, "form-item label", () => Model.Contact.ContactPhone, "contact-phone-number-input-wrapper",
            contactPhone, value => _contactPersonPhoneFormField = (FormField)value);

        AddField(builder, 40, "form-item", () => Model.Contact.ContactEmail, "contact-email-input-wrapper",
            TextField("Contact E-mail", "contact-email-input", EmailPlaceholder));

        builder.CloseElement();
    }

    /// <summary>
    /// Puts two FormFields in one block and uses sequence through sequence+10. Example with 180:
    /// block 180–182, state field 183–185, its content 186, postal field 187–189, its content 190.
    /// </summary>
    private void AddStateAndPostalCode(RenderTreeBuilder builder, int sequence)
    {
        OpenBlock(builder, sequence, "form-item align-items-end");

        OpenFormField(builder, sequence + 3, () => Model.Contact.Address.StateName, "state-input-wrapper");
        builder.AddAttribute(sequence + 6, "ChildContent", TextField("State / Province *", "state-input"));
        builder.CloseComponent();

        OpenFormField(builder, sequence + 7, () => Model.Contact.Address.PostalCode, "postal-input-wrapper");
        builder.AddAttribute(sequence + 10, "ChildContent", TextField("Postal / Zip Code", "postal-input"));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The Action is wrapped in an EventCallback with this component as receiver, so the component
    /// re-renders after each selection. Every country select gets the same TestId,
    /// "country-dropdown".
    /// </summary>
    private RenderFragment CountryField(string label, Action<InputChangeEventArgs<CountryCode>> onChange) => content =>
    {
        content.AddMarkupContent(0, Label(label));
        content.OpenComponent<CountrySelect>(1);
        content.AddComponentParameter(2, "OnChange",
            EventCallback.Factory.Create<InputChangeEventArgs<CountryCode>>(this, onChange));
        content.AddComponentParameter(3, "TestId", "country-dropdown");
        content.CloseComponent();
    };

    /// <summary>
    /// Optional parameters are added only when set, and each keeps its own fixed sequence number,
    /// so leaving one out does not shift the others. A null isReadOnly leaves the parameter off, so
    /// the input keeps its own default.
    /// </summary>
    private static RenderFragment TextField(string label, string testId, string? placeholder = null,
        bool autoFocus = false, bool? isReadOnly = null) => content =>
    {
        content.AddMarkupContent(0, Label(label));
        content.OpenComponent<TextInput>(1);
        if (autoFocus)
            content.AddComponentParameter(2, "AutoFocus", true);
        if (placeholder is not null)
            content.AddComponentParameter(3, "PlaceholderText", placeholder);
        content.AddComponentParameter(4, "TestId", testId);
        if (isReadOnly.HasValue)
            content.AddComponentParameter(5, "IsReadOnly", isReadOnly.Value);
        content.CloseComponent();
    };

    /// <summary>
    /// Uses offsets 0–7. Example with 540: div 540–542, FormField 543–545, ChildContent 546,
    /// reference capture 547. Callers therefore space their fields 10 apart.
    /// </summary>
    private static void AddField(RenderTreeBuilder builder, int sequence, string cssClass,
        Expression<Func<object>> property, string? testId, RenderFragment content, Action<object>? capture = null)
    {
        OpenBlock(builder, sequence, cssClass);
        OpenFormField(builder, sequence + 3, property, testId);
        builder.AddAttribute(sequence + 6, "ChildContent", content);
        // The capture is registered while the FormField is still open, so the reference is to that
        // FormField instance.
        if (capture is not null)
            builder.AddComponentReferenceCapture(sequence + 7, capture);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Leaves the div open. The caller must close it with CloseElement after adding its children.
    /// </summary>
    private static void OpenBlock(RenderTreeBuilder builder, int sequence, string cssClass)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddAttribute(sequence + 2, CssScope);
    }

    /// <summary>
    /// Leaves the component open so the caller can add ChildContent. The caller must end it with
    /// CloseComponent. Value-type properties such as enums are converted to object inside the
    /// expression tree, because the lambda targets Func&lt;object&gt;.
    /// </summary>
    private static void OpenFormField(RenderTreeBuilder builder, int sequence, Expression<Func<object>> property,
        string? testId)
    {
        builder.OpenComponent<FormField>(sequence);
        builder.AddComponentParameter(sequence + 1, "Property", property);
        if (testId is not null)
            builder.AddComponentParameter(sequence + 2, "TestId", testId);
    }

    /// <summary>
    /// Uses sequence through sequence+6 and closes everything it opens. The callers place it after
    /// their own numbers inside a fragment.
    /// </summary>
    private static void AddTip(RenderTreeBuilder builder, int sequence, string cssClass, string text)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddAttribute(sequence + 2, CssScope);
        builder.OpenComponent<ImageWithText>(sequence + 3);
        builder.AddComponentParameter(sequence + 4, "ClassName", "tip yellow");
        builder.AddComponentParameter(sequence + 5, "Image", "/Assets/Icons/info-circle.svg");
        builder.AddComponentParameter(sequence + 6, "Text", text);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The text goes into raw markup, so any HTML characters in it are read as markup. Callers pass
    /// literal strings.
    /// </summary>
    private static string Label(string text) => $"<label {CssScope}>{text}</label>\n";
}
