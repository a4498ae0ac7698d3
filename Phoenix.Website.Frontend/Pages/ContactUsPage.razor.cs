/*
 * Renders a contact form and a static contact-details panel, and submits the form through the
 * contact client. The render tree reads the form values in ContactDto, the per-field FormState
 * values and the validity flags. The input handlers write those same values and then re-render. On
 * first load the form is prefilled from the signed-in user, if any. The send handler validates
 * every field, posts the DTO, shows a success or error alert, fires completion tracking and clears
 * the form on success. Every edit handler first resets all field states, so errors marked by a
 * failed submit disappear as soon as the user changes anything.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dropdowns;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.ContactUs;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Data;

namespace Phoenix.Website.Frontend.Pages;

[Route("/contact-us")]
public class ContactUsPage : ComponentBase, IPageAssemblyMarker
{
    /// <summary>
    /// Filled by the component's dependency injection before OnInitialized runs; the `null!`
    /// initialisers only silence nullable warnings until then.
    /// </summary>
    [Inject] protected UserService UserService { get; set; } = null!;
    [Inject] protected ContactClient ContactClient { get; set; } = null!;
    [Inject] protected AlertService AlertService { get; set; } = null!;
    [Inject] private NavigationManager NavManager { get; set; } = null!;
    [Inject] private MetaPixelService MetaPixelService { get; set; } = null!;
    [Inject] private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;

    /// <summary>
    /// Passed to the dropdown as IsBalloonOpen; this class only ever sets it back to false, when a
    /// subject is picked.
    /// </summary>
    private bool isSelectorOpen;

    /// <summary>
    /// Listed in dropdown order; the chosen text is stored verbatim in ContactDto.Subject.
    /// </summary>
    private List<string> Subjects { get; set; } = ["Account", "Buying", "Selling", "Fees and Invoicing", "Other"];

    /// <summary>
    /// Each field's state drives its error styling. The send handler sets these states, and
    /// ResetAllFieldsStates returns them to Normal on any edit. Until either runs, each holds the
    /// enum's default value.
    /// </summary>
    private FormState FullNameField { get; set; }
    private FormState EmailField { get; set; }
    private FormState PhoneNumberField { get; set; }
    private FormState SubjectField { get; set; }
    private FormState MessageField { get; set; }

    /// <summary>
    /// Holds the current form values. It is replaced with a fresh instance on initialisation and
    /// after a successful send.
    /// </summary>
    private ContactDto ContactDto { get; set; } = new();
    /// <summary>
    /// Set by the email and phone handlers (and by prefill) and checked by the send handler, rather
    /// than re-validating at submit time.
    /// </summary>
    private bool IsEmailValid { get; set; }
    private bool IsPhoneNumberValid { get; set; }
    /// <summary>
    /// True only while the send request is awaited. It shows the button's busy state and also stops
    /// the email handler from flagging errors.
    /// </summary>
    private bool IsBusy { get; set; }

    /// <summary>
    /// Builds the markup by hand. Each call's sequence number is fixed per source position so the
    /// renderer can diff consistently between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "EVTARO Cars | Contact Us")));
        builder.CloseComponent();

        // Head metadata is mostly static markup. og:url and og:image are built from
        // NavigationManager, so they reflect the current address and base address.
        builder.OpenComponent<HeadContent>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(head =>
        {
            head.AddMarkupContent(5,
                "<meta property=\"og:title\" content=\"EVTARO Cars | Contact Us\">\n"
                + "<meta property=\"og:description\" content=\"Questions or comments? Get in touch with us and we'll get back to you as soon as possible.\">\n"
                + "<meta name=\"description\" content=\"Questions or comments? Get in touch with us and we'll get back to you as soon as possible.\">\n"
                + "<meta property=\"og:site_name\" content=\"EVTARO Cars\">\n");
            head.OpenElement(6, "meta");
            head.AddAttribute(7, "property", "og:url");
            head.AddAttribute(8, "content", NavManager.Uri);
            head.CloseElement();
            head.AddMarkupContent(9, "\n<meta property=\"og:type\" content=\"website\">\n");
            head.OpenElement(10, "meta");
            head.AddAttribute(11, "property", "og:image");
            head.AddAttribute(12, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
            head.CloseElement();
            head.AddMarkupContent(13, "\n<link href=\"https://sbxcars.example/contact-us\" rel=\"canonical\">");
        }));
        builder.CloseComponent();

        builder.OpenElement(14, "section");
        builder.AddAttribute(15, "class", "page-container first");
        builder.OpenElement(16, "article");
        builder.AddAttribute(17, "class", "container");
        builder.AddMarkupContent(18,
            "<div class=\"head mb-3\"><h1><span>Contact</span> Us</h1>\n"
            + "<p class=\"p-0 mb-0\">Have a question or a comment?</p>\n"
            + "<p class=\"pt-0 mb-3\">Please use the form below to get in touch with us. We'll get back to you as soon as possible.</p></div>\n");

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "row");

        // Contact form
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "col-12 col-md-7 col-xl-6");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "box");
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "form-grid p-0");
        builder.AddAttribute(27, "data-testid", "contact-us-form-wrapper");

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "form-item");
        builder.OpenComponent<Input>(30);
        builder.AddComponentParameter(31, "ClassName", "no-icon");
        builder.AddComponentParameter(32, "TestId", "name-input");
        builder.AddComponentParameter(33, "Label", "Name");
        // Name, email and message inputs all bind their Value to ContactDto. Each reports changes
        // through a callback that updates the DTO and re-renders.
        builder.AddComponentParameter(34, "Value", ContactDto.FullName);
        builder.AddComponentParameter(35, "OnChange", EventCallback.Factory.Create<string>(this, HandleFullNameInput));
        builder.AddComponentParameter(36, "FormState", FullNameField);
        // Error text is supplied only when the field state is Error; otherwise an empty string is
        // passed.
        builder.AddComponentParameter(37, "ErrorText", FullNameField == FormState.Error ? "Please enter your full name." : "");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "form-item");
        builder.OpenComponent<Input>(40);
        builder.AddComponentParameter(41, "ClassName", "label no-icon");
        builder.AddComponentParameter(42, "TestId", "email-input");
        builder.AddComponentParameter(43, "Label", "Email");
        builder.AddComponentParameter(44, "Id", "email");
        builder.AddComponentParameter(45, "Value", ContactDto.Email);
        builder.AddComponentParameter(46, "OnChange", EventCallback.Factory.Create<string>(this, HandleEmailInput));
        builder.AddComponentParameter(47, "FormState", EmailField);
        builder.AddComponentParameter(48, "ErrorText", EmailField == FormState.Error ? "Please enter a valid email" : "");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "form-item label");
        builder.AddMarkupContent(51, "<label for=\"phoneNumber\">Phone number</label>\n");
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "phone-item");
        builder.OpenComponent<OldPhoneNumberInput>(54);
        // Picks the first country entry whose code matches the DTO's phone country code.
        builder.AddComponentParameter(55, "Value", CountryData.countryDataList.FirstOrDefault(x => x.CountryCode == ContactDto.Phone.CountryCode)!);
        builder.AddComponentParameter(56, "Phone", ContactDto.Phone);
        // The phone component reports the number together with its own FormState. That state is
        // copied into PhoneNumberField by HandleFullPhoneNumberEntered.
        builder.AddComponentParameter(57, "OnChange", EventCallback.Factory.Create<(Phoenix.Common.Types.PhoneNumber, FormState)>(this, HandleFullPhoneNumberEntered));
        builder.AddComponentParameter(58, "PhoneNumberField", PhoneNumberField);
        builder.AddComponentParameter(59, "IsListingFlow", true);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "form-item label");
        builder.AddMarkupContent(62, "<label for=\"subjectinput\">Subject</label>\n");
        builder.OpenComponent<SelectorDropdown>(63);
        // Shows the placeholder until a non-blank subject has been chosen.
        builder.AddComponentParameter(64, "Text", string.IsNullOrWhiteSpace(ContactDto.Subject) ? "Select a subject" : ContactDto.Subject);
        builder.AddComponentParameter(65, "TestId", "subject-dropdown");
        builder.AddComponentParameter(66, "IsBalloonOpen", isSelectorOpen);
        builder.AddComponentParameter(67, "FormState", SubjectField);
        builder.AddAttribute(68, "ChildContent", (RenderFragment)(dropdown =>
        {
            dropdown.OpenComponent<SelectList>(69);
            dropdown.AddComponentParameter(70, "TestId", "ul-for-subject-in-contact-us-form");
            dropdown.AddAttribute(71, "ChildContent", (RenderFragment)(list =>
            {
                // One SelectItem per subject. Reusing sequence numbers 72 to 74 on each loop pass
                // is the normal pattern for loops in render trees. Each lambda captures that
                // iteration's own subject, because foreach gives a fresh variable per pass.
                foreach (var subject in Subjects)
                {
                    list.OpenComponent<SelectItem>(72);
                    list.AddComponentParameter(73, "Text", subject);
                    list.AddComponentParameter(74, "OnClick", EventCallback.Factory.Create<string>(this, () => HandleSubjectSelect(subject)));
                    list.CloseComponent();
                }
            }));
            dropdown.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", "form-item span-2 label");
        builder.AddMarkupContent(77, "<label for=\"textArea\">Message</label>\n");
        builder.OpenComponent<Textarea>(78);
        builder.AddComponentParameter(79, "TestId", "message-textarea-in-contact-us-form");
        builder.AddComponentParameter(80, "Value", ContactDto.Message);
        builder.AddComponentParameter(81, "FormState", MessageField);
        builder.AddComponentParameter(82, "OnInput", EventCallback.Factory.Create<string>(this, HandleMessageInput));
        builder.CloseComponent();
        builder.OpenElement(83, "p");
        // The warning class appears only at exactly 500 characters. HandleMessageInput never
        // stores more, so 500 is the maximum: 499 characters shows "499/500" without the warning,
        // and 500 shows "500/500" with it.
        builder.AddAttribute(84, "class", "tip-text " + (ContactDto.Message.Length == 500 ? "warning" : "") + " ml-auto me-1");
        builder.AddContent(85, ContactDto.Message.Length);
        builder.AddContent(86, "/500");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<Button>(87);
        builder.AddComponentParameter(88, "ClassName", "dark ms-0");
        builder.AddComponentParameter(89, "TestId", "send-message-button-in-contact-us-form");
        builder.AddComponentParameter(90, "Text", "Send Message");
        builder.AddComponentParameter(91, "IsBusy", IsBusy);
        // The callback is an async Task, so the component re-renders when the handler yields at
        // its await and again when it completes.
        builder.AddComponentParameter(92, "OnClick", EventCallback.Factory.Create(this, HandleSendButtonClickAsync));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Contact details
        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "class", "col-12 col-md-5 col-xl-6 d-flex align-items-center");
        builder.OpenElement(95, "div");
        builder.AddAttribute(96, "class", "list");

        builder.OpenComponent<ImageWithText>(97);
        builder.AddComponentParameter(98, "Text", "Help & Support");
        builder.AddComponentParameter(99, "ClassName", "mb-2");
        builder.CloseComponent();

        // The contact details are fixed markup; nothing in this block depends on component state.
        builder.AddMarkupContent(100, "<div class=\"phone\"><div class=\"right\"><p class=\"mb-0\"><a href=\"tel:+15550100100\">US +1 555-010-0100</a></p></div></div>\n");
        builder.AddMarkupContent(101, "<div class=\"phone\"><div class=\"right\"><p class=\"mb-0\"><a href=\"tel:+442079460000\">UK +44 20 7946 0000</a></p></div></div>\n");
        builder.AddMarkupContent(102, "<div class=\"phone\"><div class=\"right\"><p class=\"mb-0\"><a href=\"tel:+97140000000\">UAE +971 4 000 0000</a></p></div></div>\n");
        builder.AddMarkupContent(103, "<div class=\"phone mb-4\"><div class=\"right\"><p><a href=\"mailto:support@sbxcars.example\">support@sbxcars.example</a></p></div></div>\n");

        builder.OpenComponent<ImageWithText>(104);
        builder.AddComponentParameter(105, "Text", "Mailing Address");
        builder.AddComponentParameter(106, "ClassName", "mb-2");
        builder.CloseComponent();

        builder.AddMarkupContent(107, "<p class=\"mb-0\">\nExample Holdings Inc.\n</p>\n");
        builder.AddMarkupContent(108, "<p class=\"mb-0\">\n100 Main Street, Suite 100\n</p>\n");
        builder.AddMarkupContent(109, "<p class=\"mb-4\">\nSpringfield, CA 00000, USA\n</p>\n");

        builder.OpenComponent<ImageWithText>(110);
        builder.AddComponentParameter(111, "ClassName", "faq mb-2");
        builder.AddComponentParameter(112, "Text", "Need Answers?");
        builder.AddComponentParameter(113, "SubText", "Check our FAQ section to find answers to all your questions about the platform");
        builder.CloseComponent();

        builder.OpenElement(114, "div");
        builder.AddAttribute(115, "class", "questions-tip");
        // The FAQ button sits inside a NavLink, so clicking it navigates client-side to /faq.
        builder.OpenComponent<NavLink>(116);
        builder.AddComponentParameter(117, "href", "/faq");
        builder.AddAttribute(118, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenComponent<Button>(119);
            link.AddComponentParameter(120, "ClassName", "dark ml-0");
            link.AddComponentParameter(121, "Text", "Go to FAQ section");
            link.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        // Starts from an empty DTO so prefill below only sets what the user record actually has.
        ContactDto = new ContactDto();

        if (UserService.User != null)
        {
            // Prefills the name only when both parts are non-blank; for example "Ana" and "Lee"
            // become "Ana Lee". If either part is blank, the name is left empty.
            if (!string.IsNullOrWhiteSpace(UserService.User.GivenNames)
                && !string.IsNullOrWhiteSpace(UserService.User.LastName))
            {
                ContactDto.FullName = UserService.User.GivenNames + " " + UserService.User.LastName;
            }

            if (UserService.User.Phone != null)
            {
                // Copies each part into the DTO's existing Phone object instead of assigning the
                // user's phone object to it.
                ContactDto.Phone.CountryCode = UserService.User.Phone.CountryCode;
                ContactDto.Phone.Prefix = UserService.User.Phone.Prefix;
                ContactDto.Phone.Number = UserService.User.Phone.Number;

                // A prefilled phone or email is marked valid without running any validation on it.
                IsPhoneNumberValid = true;
            }

            if (UserService.User.Email != null)
            {
                ContactDto.Email = UserService.User.Email;

                IsEmailValid = true;
            }
        }

        StateHasChanged();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // Tracking runs once per component instance, after its first render, marking the start of
        // a contact attempt.
        if (firstRender)
        {
            this.MetaPixelService.TrackCustom("InitiateContact", null);
            this.GoogleAnalyticsService.Track("contact_us_start", null);
        }
    }

    private void HandleFullNameInput(string value)
    {
        // Clears every field's error state, not just this field's, on each keystroke-level change.
        ResetAllFieldsStates();

        ContactDto.FullName = value;
        StateHasChanged();
        return;
    }

    private void HandleEmailInput(string value)
    {
        ResetAllFieldsStates();

        // The stored address is lower-cased, while both checks below examine the raw value as
        // typed.
        ContactDto.Email = value.ToLower();

        IsEmailValid = false;

        // Any non-blank input is first marked as an error, unless a send is in progress, and the
        // validity flag is already false. If the validation utility then accepts the text, the
        // state is cleared and the flag is set. So an incomplete address shows an error while
        // typing, and a whitespace-only value shows none.
        if (!string.IsNullOrWhiteSpace(value) && !IsBusy)
        {
            EmailField = FormState.Error;
        }

        if (ValidationUtility.IsEmailValid(value))
        {
            EmailField = FormState.Normal;

            IsEmailValid = true;
        }

        StateHasChanged();
        return;
    }

    private void HandleFullPhoneNumberEntered((Phoenix.Common.Types.PhoneNumber Phone, FormState FormState) value)
    {
        ResetAllFieldsStates();

        ContactDto.Phone.CountryCode = value.Phone.CountryCode;
        ContactDto.Phone.Prefix = value.Phone.Prefix;
        // A null or blank number is stored as an empty string, so later blank checks behave the
        // same either way.
        ContactDto.Phone.Number = !string.IsNullOrWhiteSpace(value.Phone.Number) ? value.Phone.Number : "";

        PhoneNumberField = value.FormState;

        // Valid only if a number is present and the phone component did not report Error. For
        // example, a country code with an empty number is invalid.
        if (!string.IsNullOrWhiteSpace(ContactDto.Phone.Number) && value.FormState != FormState.Error)
        {
            IsPhoneNumberValid = true;
        }
        else
        {
            IsPhoneNumberValid = false;
        }

        StateHasChanged();
        return;
    }

    private void HandleSubjectSelect(string value)
    {
        ResetAllFieldsStates();

        ContactDto.Subject = value;
        // Closes the dropdown after a pick so the selected text shows in its label.
        isSelectorOpen = false;
        StateHasChanged();
        return;
    }

    private void HandleMessageInput(string value)
    {
        ResetAllFieldsStates();

        // Input longer than 500 characters is ignored: ContactDto keeps its previous text, and no
        // explicit re-render is requested here.
        if (value.Length > 500)
        {
            return;
        }

        ContactDto.Message = value;
        StateHasChanged();
        return;
    }

    private async Task HandleSendButtonClickAsync()
    {
        // Recomputes every field's state on each click, so all failing fields are highlighted
        // together rather than one at a time.
        FullNameField = string.IsNullOrWhiteSpace(ContactDto.FullName) ? FormState.Error : FormState.Normal;
        EmailField = string.IsNullOrWhiteSpace(ContactDto.Email) ? FormState.Error
            : IsEmailValid ? FormState.Normal
            : FormState.Error;
        PhoneNumberField = string.IsNullOrWhiteSpace(ContactDto.Phone.Number) ? FormState.Error
            : IsPhoneNumberValid ? FormState.Normal
            : FormState.Error;

        SubjectField = string.IsNullOrWhiteSpace(ContactDto.Subject) ? FormState.Error : FormState.Normal;
        MessageField = string.IsNullOrWhiteSpace(ContactDto.Message) ? FormState.Error : FormState.Normal;

        // Returns with the error states set and sends nothing. A blank phone number is covered by
        // IsPhoneNumberValid, which is only true when the number is non-blank.
        if (
            string.IsNullOrWhiteSpace(ContactDto.FullName)
            || string.IsNullOrWhiteSpace(ContactDto.Email)
            || string.IsNullOrWhiteSpace(ContactDto.Subject)
            || string.IsNullOrWhiteSpace(ContactDto.Message)
            || !IsEmailValid
            || !IsPhoneNumberValid
        )
        {
            return;
        }

        // Set before awaiting so the button shows busy during the request and email edits skip
        // error flagging.
        IsBusy = true;

        var result = await ContactClient.SendContactUsMessageAsync(ContactDto);

        IsBusy = false;

        // On failure the DTO is kept, so the user can press Send again without retyping.
        if (result.Exception != null)
        {
            this.AlertService.Add(AlertType.Error, "Something went wrong, please try again later.");
            return;
        }

        this.AlertService.Add(AlertType.Success, "Your message has been sent successfully. We will get back to you as soon as possible.");
        this.MetaPixelService.Track("Contact", null);
        this.GoogleAnalyticsService.Track("contact_us_complete", null);

        // After a successful send the form is cleared by swapping in a new DTO. The field states
        // were already set to Normal by the validation above.
        ContactDto = new ContactDto();
        StateHasChanged();
        return;
    }

    /// <summary>
    /// Sets all five field states to Normal. It is called at the start of every edit handler, but
    /// not by the send handler, which sets the states itself.
    /// </summary>
    private void ResetAllFieldsStates()
    {
        FullNameField = FormState.Normal;
        EmailField = FormState.Normal;
        PhoneNumberField = FormState.Normal;
        SubjectField = FormState.Normal;
        MessageField = FormState.Normal;
    }
}
