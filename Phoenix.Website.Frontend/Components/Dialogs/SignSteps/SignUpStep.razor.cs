/*
 * Blazor component that renders a sign-up form and sends the filled-in SignUpDto to the server.
 * Each input handler writes into the shared Model, sets that field's FormState and error text, and
 * calls CheckSignData to recompute canProceed. Email and username availability checks run through
 * per-field Debouncers against AuthClient, and a result is dropped if the field changed while the
 * request was in flight. On submit, HandleSignUpAsync validates again, gets a reCAPTCHA token
 * (invisible first, then a visible V2 widget), calls UserService.SignUpAsync and maps failures to
 * alerts. Initialization reads a prefilled email from the query string and looks up the user's
 * country to decide whether the marketing checkbox is shown.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

/// <summary>
/// Implements IDisposable so that the reCAPTCHA service started in OnInitializedAsync is terminated
/// when the component leaves the render tree.
/// </summary>
public class SignUpStep : ComponentBase, IDisposable
{
	[Parameter] public EventCallback OnSignInClicked { get; set; }
	/// <summary>
	/// Raised only after SignUpAsync succeeds. It receives the same Model instance, with trimmed
	/// names and the reCAPTCHA token that was sent.
	/// </summary>
	[Parameter] public EventCallback<SignUpDto> OnSignedUp { get; set; }
	[Parameter] public EventCallback OnSocialAuthClicked { get; set; }

	/// <summary>
	/// The email and username checks use separate Debouncer instances, so pending calls for one
	/// field are kept apart from the other. Each is built with a one-second interval.
	/// </summary>
	private Debouncer usernameDebouncer = new(TimeSpan.FromSeconds(1));
	private Debouncer emailDebouncer = new(TimeSpan.FromSeconds(1));
	/// <summary>
	/// Filled from the "sign-up-email" query parameter. OnInitializedAsync copies it into
	/// Model.Email, and when it is non-empty the email input is rendered read-only.
	/// </summary>
	[SupplyParameterFromQuery(Name = "sign-up-email")]
	public string SignUpEmail { get; set; } = "";
	[Inject] protected UserService UserService { get; set; } = null!;
	[Inject] protected AuthClient AuthClient { get; set; } = null!;
	[Inject] protected ILogger<SignUpStep> Logger { get; set; } = null!;
	[Inject] protected IJSRuntime JsRuntime { get; set; } = null!;
	[Inject] private MetaPixelService MetaPixelService { get; set; } = null!;
	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;
	[Inject] protected IReCaptchaClientService ReCaptchaService { get; set; } = null!;
	[Inject] private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;
	[Inject] protected ProfileClient ProfileClient { get; set; } = null!;

	/// <summary>
	/// Model is the single DTO that every handler writes into and that is passed to
	/// UserService.SignUpAsync and OnSignedUp. Its phone starts as country US with prefix "+1".
	/// </summary>
	private SignUpDto Model { get; set; } = new() { Phone = new() { CountryCode = CountryCode.US, Prefix = "+1" } };
	private bool IsUsernameBusy { get; set; }
	private bool IsEmailBusy { get; set; }
	private string FirstNameErrorText { get; set; } = "";
	private string LastNameErrorText { get; set; } = "";
	private string EmailErrorText { get; set; } = "";
	private string UsernameErrorText { get; set; } = "";
	/// <summary>
	/// Set by the reference capture during rendering. It is read in OnAfterRenderAsync, which runs
	/// only after that render has assigned it.
	/// </summary>
	private Input firstNameField;
	/// <summary>
	/// The per-field FormState values start at the enum's default value. A handler replaces that
	/// value the first time its field is edited, blurred or submitted.
	/// </summary>
	private FormState FirstNameFormState { get; set; }
	private FormState LastNameFormState { get; set; }
	private FormState EmailFormState { get; set; }
	private FormState UsernameFormState { get; set; }
	private FormState PasswordFormState { get; set; }
	private FormState PhoneNumberFormState { get; set; }
	/// <summary>
	/// Read by the AlertBar on every render. ShowAlert sets both values, while HideAlert clears
	/// only the message.
	/// </summary>
	private AlertType AlertType { get; set; }
	private string AlertMessage { get; set; } = "";

	/// <summary>
	/// Sequence numbers are fixed literals so the renderer can match frames between renders. Any
	/// new element needs its own number instead of reusing one.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h2 class=\"mb-4\">Create account</h2>");
		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "class", "sign-up-container");
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "sign-up-form");
		builder.OpenElement(5, "form");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "wrap");
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "row");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "col-12 col-md-6");
		builder.OpenElement(12, "div");
		builder.AddAttribute(13, "class", "form-item");
		// Enter in the first name, last name or email wrapper submits the form through
		// HandleKeyDown. The username and password wrappers have no such handler.
		builder.AddAttribute(14, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
		builder.OpenComponent<Input>(15);
		builder.AddComponentParameter(16, "Id", "firstNameField");
		builder.AddComponentParameter(17, "TestId", "first-name-input");
		builder.AddComponentParameter(18, "Value", Model.FirstName);
		builder.AddComponentParameter(19, "Placeholder", "First name");
		builder.AddComponentParameter(20, "OnChange", EventCallback.Factory.Create<string>(this, HandleFirstNameInput));
		builder.AddComponentParameter(21, "OnBlur", EventCallback.Factory.Create(this, HandleFirstNameBlur));
		builder.AddComponentParameter(22, "FormState", FirstNameFormState);
		builder.AddComponentParameter(23, "ErrorText", FirstNameErrorText);
		builder.AddComponentReferenceCapture(24, component => firstNameField = (Input)component);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(25, "div");
		builder.AddAttribute(26, "class", "col-12 col-md-6");
		builder.OpenElement(27, "div");
		builder.AddAttribute(28, "class", "form-item");
		builder.AddAttribute(29, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
		builder.OpenComponent<Input>(30);
		builder.AddComponentParameter(31, "TestId", "last-name-input");
		builder.AddComponentParameter(32, "Value", Model.LastName);
		builder.AddComponentParameter(33, "Placeholder", "Last name");
		builder.AddComponentParameter(34, "OnChange", EventCallback.Factory.Create<string>(this, HandleLastNameInput));
		builder.AddComponentParameter(35, "OnBlur", EventCallback.Factory.Create(this, HandleLastNameBlur));
		builder.AddComponentParameter(36, "FormState", LastNameFormState);
		builder.AddComponentParameter(37, "ErrorText", LastNameErrorText);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(38, "div");
		builder.AddAttribute(39, "class", "col-12 col-md-6");
		builder.OpenElement(40, "div");
		builder.AddAttribute(41, "class", "form-item");
		builder.AddAttribute(42, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
		builder.OpenComponent<Input>(43);
		builder.AddComponentParameter(44, "TestId", "email-input");
		builder.AddComponentParameter(45, "Type", "email");
		builder.AddComponentParameter(46, "Value", Model.Email);
		// Read-only only when the email came from the query string, so a prefilled address cannot
		// be edited.
		builder.AddComponentParameter(47, "IsReadOnly", !string.IsNullOrEmpty(SignUpEmail));
		// Format and availability are checked on blur. HandleEmailInput only stores the lowercased
		// value and clears any earlier error.
		builder.AddComponentParameter(48, "OnBlur", EventCallback.Factory.Create(this, HandleEmailBlur));
		builder.AddComponentParameter(49, "Placeholder", "Email");
		builder.AddComponentParameter(50, "OnChange", EventCallback.Factory.Create<string>(this, HandleEmailInput));
		builder.AddComponentParameter(51, "FormState", EmailFormState);
		builder.AddComponentParameter(52, "ErrorText", EmailErrorText);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(53, "div");
		builder.AddAttribute(54, "class", "col-12 col-md-6");
		builder.OpenElement(55, "div");
		builder.AddAttribute(56, "class", "form-item");
		builder.OpenComponent<Input>(57);
		builder.AddComponentParameter(58, "TestId", "username-input");
		builder.AddComponentParameter(59, "Type", "text");
		builder.AddComponentParameter(60, "Placeholder", "Username (public name)");
		builder.AddComponentParameter(61, "Value", Model.Username);
		// The username has no blur handler. Format, length and the debounced availability check
		// all run on every change.
		builder.AddComponentParameter(62, "OnChange", EventCallback.Factory.Create<string>(this, HandleUsernameInput));
		builder.AddComponentParameter(63, "FormState", UsernameFormState);
		builder.AddComponentParameter(64, "ErrorText", UsernameErrorText);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(65, "div");
		builder.AddAttribute(66, "class", "col-12 col-md-6");
		builder.OpenElement(67, "div");
		builder.AddAttribute(68, "class", "form-item mb-3");
		builder.OpenComponent<PasswordInput>(69);
		builder.AddComponentParameter(70, "TestId", "password-input");
		builder.AddComponentParameter(71, "ClassName", "password");
		builder.AddComponentParameter(72, "Type", "password");
		builder.AddComponentParameter(73, "Placeholder", "Password");
		builder.AddComponentParameter(74, "FormState", PasswordFormState);
		builder.AddComponentParameter(75, "OnChange", EventCallback.Factory.Create<string>(this, HandlePasswordInput));
		builder.CloseComponent();
		builder.CloseElement();
		builder.OpenElement(76, "div");
		builder.AddAttribute(77, "class", "form-item mb-3");
		builder.OpenComponent<PasswordStrengthView>(78);
		// Gets Model.Password, which HandlePasswordInput updates on each change, so the strength
		// view follows typing.
		builder.AddComponentParameter(79, "Password", Model.Password);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(80, "div");
		builder.AddAttribute(81, "class", "checkbox-container");

		// The marketing checkbox appears only when isUserNonGDPR is false, that is, when the
		// country lookup failed, the country was unknown, or UserService classed it as GDPR. For
		// non-GDPR users the agreement is set to true in SetIsUserNomGDPRAsync without being
		// shown.
		if (!isUserNonGDPR)
		{
			builder.OpenComponent<OldCheckbox>(82);
			builder.AddComponentParameter(83, "TestId", "marketing-checkbox");
			builder.AddComponentParameter(84, "Id", "updates");
			builder.AddComponentParameter(85, "Value", Model.AgreeToReceiveUpdates);
			builder.AddComponentParameter(86, "OnChange", EventCallback.Factory.Create<bool>(this, HandleUpdatesChanged));
			// Records through changedMarketingAgreementManually that the user toggled the box. The
			// value itself arrives through HandleUpdatesChanged.
			builder.AddComponentParameter(87, "OnManualChange", EventCallback.Factory.Create<bool>(this, HandleManualUpdatesChange));
			builder.AddAttribute(88, "ChildContent", (RenderFragment)(content =>
				content.AddMarkupContent(89, "I would like to receive exclusive auction emails from EVTARO Cars.")));
			builder.CloseComponent();
		}

		builder.OpenComponent<OldCheckbox>(90);
		builder.AddComponentParameter(91, "TestId", "terms-checkbox");
		builder.AddComponentParameter(92, "Id", "terms");
		// No Value is passed, so the checkbox keeps its own checked state. Changes flow one way
		// into Model.AgreeToTerms.
		builder.AddComponentParameter(93, "OnChange", EventCallback.Factory.Create<bool>(this, HandleTermsChanged));
		builder.AddAttribute(94, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(95, "span");
			content.AddContent(96, "I agree to EVTARO Cars's ");
			content.OpenComponent<NavLink>(97);
			content.AddComponentParameter(98, "href", "/terms-of-service");
			content.AddComponentParameter(99, "target", "_blank");
			content.AddAttribute(100, "ChildContent", (RenderFragment)(link => link.AddContent(101, "Terms of Service")));
			content.CloseComponent();
			content.AddContent(102, " and ");
			content.OpenComponent<NavLink>(103);
			content.AddComponentParameter(104, "href", "/privacy-policy");
			content.AddComponentParameter(105, "target", "_blank");
			content.AddAttribute(106, "ChildContent", (RenderFragment)(link => link.AddContent(107, "Privacy Policy.")));
			content.CloseComponent();
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.CloseElement();

		// UseReCaptchaFallback turns true after the invisible token is rejected once with a
		// ReCaptchaException. From then on this V2 widget supplies the token.
		if (Model.UseReCaptchaFallback)
		{
			builder.OpenComponent<ReCaptchaV2>(108);
			builder.AddComponentParameter(109, "ClassName", "m-2");
			builder.AddComponentParameter(110, "OnSuccess", EventCallback.Factory.Create<string>(this, HandleReCaptchaSuccess));
			builder.AddComponentParameter(111, "OnError", EventCallback.Factory.Create(this, HandleReCaptchaError));
			builder.AddComponentParameter(112, "OnExpired", EventCallback.Factory.Create(this, HandleReCaptchaExpired));
			builder.CloseComponent();
		}

		builder.OpenElement(113, "div");
		builder.AddAttribute(114, "class", "footer-container");
		builder.OpenComponent<Button>(115);
		// canProceed only picks the style class ("gold" when every field is valid and terms are
		// accepted). The button stays clickable and HandleSignUpAsync validates again.
		builder.AddComponentParameter(116, "ClassName", !canProceed ? "dark" : "gold");
		builder.AddComponentParameter(117, "TestId", "sign-up-button");
		builder.AddComponentParameter(118, "Type", "button");
		// Disabled only in fallback mode until the widget has produced a token.
		// HandleReCaptchaExpired and HandleReCaptchaError clear the token, which disables it
		// again.
		builder.AddComponentParameter(119, "IsDisabled", Model.UseReCaptchaFallback && string.IsNullOrWhiteSpace(Model.ReCaptchaToken));
		builder.AddComponentParameter(120, "IsBusy", isBusy);
		builder.AddComponentParameter(121, "Text", "Create account");
		builder.AddComponentParameter(122, "OnClick", EventCallback.Factory.Create(this, HandleSignUpAsync));
		builder.CloseComponent();
		builder.OpenElement(123, "div");
		builder.AddAttribute(124, "class", "sign-wrapper");
		builder.AddMarkupContent(125, "<div class=\"mobile-hidden\">Already have an account?</div>");
		builder.OpenComponent<Button>(126);
		builder.AddComponentParameter(127, "TestId", "sign-in-button");
		builder.AddComponentParameter(128, "Type", "button");
		builder.AddComponentParameter(129, "ClassName", "text");
		builder.AddComponentParameter(130, "Text", "Sign in");
		// Forwards the click straight to the parent's OnSignInClicked callback.
		builder.AddComponentParameter(131, "OnClick", EventCallback.Factory.Create(this, OnSignInClicked));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// Rendered on every pass with the state from ShowAlert and HideAlert. Its close button
		// calls HideAlert.
		builder.OpenComponent<AlertBar>(132);
		builder.AddComponentParameter(133, "ClassName", "modal-alert mt-4");
		builder.AddComponentParameter(134, "Type", AlertType);
		builder.AddComponentParameter(135, "Message", AlertMessage);
		builder.AddComponentParameter(136, "OnXClicked", EventCallback.Factory.Create(this, HideAlert));
		builder.CloseComponent();
	}

	public void Dispose()
	{
		// Dispose is synchronous, so termination is started without being awaited.
		ReCaptchaService.TerminateAsync().AndForget();
	}

	protected override async Task OnInitializedAsync()
	{
		// Runs before the first render, so a prefilled email shows up in the input straight away.
		Model.Email = SignUpEmail;
		// Not awaited, so reCAPTCHA setup runs alongside the country lookup instead of delaying
		// it.
		ReCaptchaService.InitializeAsync().AndForget();
		// While this await is pending, Blazor renders once with isUserNonGDPR still true, so the
		// marketing checkbox starts hidden.
		await SetIsUserNomGDPRAsync();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			// Limited to the first render, so the tracking events fire once per component
			// instance. Focusing has to wait until after rendering, because the element and
			// firstNameField only exist then.
			MetaPixelService.TrackCustom("InitiateSignUp");
			GoogleAnalyticsService.Track("sign_up_start");
			await JsRuntime.InvokeVoidAsync("Interop.MultipleInput.Focus", firstNameField.Id);
		}
	}

	private void HandleEmailInput(string value)
	{
		// The email is lowercased on every change. Model.Email is the value that blur validation,
		// availability checks and submit all read.
		Model.Email = value.ToLower();
		EmailFormState = FormState.Normal;
		EmailErrorText = "";
		CheckSignData();
	}

	private void HandleEmailBlur()
	{
		// An empty email clears the error instead of flagging it. HandleSignUpAsync rejects an
		// invalid email on submit.
		if (string.IsNullOrEmpty(Model.Email))
		{
			EmailFormState = FormState.Normal;
			EmailErrorText = "";
			return;
		}

		if (!ValidationUtility.IsEmailValid(Model.Email))
		{
			EmailFormState = FormState.Error;
			EmailErrorText = "Not a valid email.";
			return;
		}

		EmailFormState = FormState.Normal;
		EmailErrorText = "";
		// The availability check runs only after the format check passes, so malformed addresses
		// never reach AuthClient.
		emailDebouncer.InvokeAsync(CheckEmailAvailabilityAsync).AndForget();
	}

	private void HandleFirstNameInput(string value)
	{
		Model.FirstName = value;
		FirstNameFormState = FormState.Normal;
		FirstNameErrorText = "";
		CheckSignData();
	}

	private void HandleLastNameInput(string value)
	{
		Model.LastName = value;
		LastNameFormState = FormState.Normal;
		LastNameErrorText = "";
		CheckSignData();
	}

	private void HandleUsernameInput(string value)
	{
		Model.Username = value;
		CheckSignData();

		// Format is checked before length, so the character error wins. A five-character name that
		// passes the format check gets the length error and no server call.
		if (!ValidationUtility.IsUsernameValid(Model.Username))
		{
			UsernameFormState = FormState.Error;
			UsernameErrorText = "Can contain only a-z, 0-9 and . - _";
			return;
		}

		if (Model.Username.Length < 6)
		{
			UsernameFormState = FormState.Error;
			UsernameErrorText = "Username should be at least 6 characters";
			StateHasChanged();
			return;
		}

		UsernameFormState = FormState.Normal;
		UsernameErrorText = "";

		usernameDebouncer.InvokeAsync(CheckUsernameAvailabilityAsync).AndForget();
	}

	private async Task CheckEmailAvailabilityAsync()
	{
		string email = Model.Email;
		Result<bool> result = await AuthClient.IsEmailAvailableAsync(email);

		if (email != Model.Email)
		{
			return;
		}

		if (result.Exception != null)
		{
			Logger.LogError("Failed to check email availability due to exception:\n{Exception}", result.Exception);

			EmailFormState = FormState.Error;
			EmailErrorText = "Couldn't check availability. :(";
			StateHasChanged();
			return;
		}

		if (!result.Value)
		{
			EmailFormState = FormState.Error;
			EmailErrorText = "E-mail not available.";
			StateHasChanged();
			return;
		}

		EmailFormState = FormState.Success;
		EmailErrorText = "";
		StateHasChanged();
	}

	private async Task CheckUsernameAvailabilityAsync()
	{
		string username = Model.Username;

		// Checked again because the debounced call reads Model.Username when it runs, and the
		// value may have changed since the call was scheduled.
		if (username.Length < 6)
		{
			UsernameFormState = FormState.Error;
			UsernameErrorText = "Username should be at least 6 characters";
			StateHasChanged();
			return;
		}

		Result<bool> result = await AuthClient.IsUsernameAvailableAsync(username);

		// Drops the result if the username was edited during the request, in the same way as the
		// email check.
		if (username != Model.Username)
		{
			return;
		}

		if (result.Exception != null)
		{
			Logger.LogError("Failed to check username availability due to exception:\n{Exception}", result.Exception);

			UsernameFormState = FormState.Error;
			UsernameErrorText = "Couldn't check availability. :(";
			StateHasChanged();
			return;
		}

		if (!result.Value)
		{
			UsernameFormState = FormState.Error;
			UsernameErrorText = "Username not available.";
			StateHasChanged();
			return;
		}

		UsernameFormState = FormState.Success;
		UsernameErrorText = "";
		StateHasChanged();
	}

	private void HandlePhoneNumberChange((PhoneNumber, FormState) value)
	{
		Model.Phone = new()
		{
			CountryCode = value.Item1.CountryCode,
			Prefix = value.Item1.Prefix,
			Number = value.Item1.Number ?? ""
		};

		PhoneNumberFormState = value.Item2;
	}

	private void HandlePasswordInput(string value)
	{
		Model.Password = value;
		CheckSignData();

		// The password only toggles between Error and Success and has no error text.
		// PasswordStrengthView gives the visible feedback.
		if (!ValidationUtility.IsPasswordValid(Model.Password))
		{
			PasswordFormState = FormState.Error;
		}
		else
		{
			PasswordFormState = FormState.Success;
		}
	}

	private void HandleTermsChanged(bool checkedValue)
	{
		Model.AgreeToTerms = checkedValue;
		CheckSignData();
	}

	private void HandleUpdatesChanged(bool checkedValue)
	{
		Model.AgreeToReceiveUpdates = checkedValue;
	}

	private async Task HandleSignUpAsync()
	{
		// Every field is validated again on submit. This overwrites earlier availability results:
		// an email flagged as taken becomes Success if its format is valid, and the server's
		// EmailNotAvailableException covers that case instead.
		FirstNameFormState = ValidationUtility.IsNameValid(Model.FirstName) ? FormState.Success : FormState.Error;
		LastNameFormState = ValidationUtility.IsNameValid(Model.LastName) ? FormState.Success : FormState.Error;
		EmailFormState = ValidationUtility.IsEmailValid(Model.Email) ? FormState.Success : FormState.Error;
		UsernameFormState = ValidationUtility.IsUsernameValid(Model.Username) ? FormState.Success : FormState.Error;
		PasswordFormState = ValidationUtility.IsPasswordValid(Model.Password) ? FormState.Success : FormState.Error;

		// Returns without an alert; the field states show which inputs failed. Because this runs
		// as an EventCallback, Blazor re-renders afterwards without an explicit StateHasChanged.
		if (EmailFormState != FormState.Success ||
		    UsernameFormState != FormState.Success ||
		    PasswordFormState != FormState.Success ||
		    FirstNameFormState != FormState.Success ||
		    LastNameFormState != FormState.Success)
		{
			return;
		}

		if (!Model.AgreeToTerms)
		{
			ShowAlert(AlertType.Error, "You must agree to the Terms of Service and Privacy Policy.");
			return;
		}

		// IsUsernameValid covers characters only, so the minimum length of 6 is enforced
		// separately here.
		if (Model.Username.Length < 6)
		{
			ShowAlert(AlertType.Error, "Username must be at least 6 characters.");
			return;
		}

		// Names are trimmed only now, after validation ran on the untrimmed input. The trimmed
		// values are what get sent and passed to OnSignedUp.
		Model.FirstName = Model.FirstName.Trim();
		Model.LastName = Model.LastName.Trim();
		// Blazor re-renders at the first incomplete await of an async EventCallback, so the button
		// shows busy during the token and sign-up calls.
		isBusy = true;

		if (!Model.UseReCaptchaFallback)
		{
			// In invisible mode a fresh token is requested for the "SignUp" action on each submit.
			// In fallback mode the token from the V2 widget is used as-is.
			Model.ReCaptchaToken = await ReCaptchaService.ExecuteAsync("SignUp");
		}

		Result result = await UserService.SignUpAsync(Model);
		isBusy = false;

		// The first ReCaptchaException switches to the visible widget without an alert. Any later
		// one asks the user to solve the challenge. Either way the token is cleared, so the
		// fallback button stays disabled until a new one arrives.
		if (result.Exception is ReCaptchaException)
		{
			if (!Model.UseReCaptchaFallback)
			{
				Model.UseReCaptchaFallback = true;
			}
			else
			{
				ShowAlert(AlertType.Error, "Please solve the CAPTCHA challenge correctly");
			}

			Model.ReCaptchaToken = "";
			isBusy = false;
			StateHasChanged();
			return;
		}

		if (result.Exception is EmailNotAvailableException)
		{
			ShowAlert(AlertType.Error, "The email is already taken.");
			isBusy = false;
			return;
		}

		if (result.Exception is UsernameNotAvailableException)
		{
			ShowAlert(AlertType.Error, "This username is already taken.");
			isBusy = false;
			return;
		}

		if (result.Exception != null)
		{
			string errorMessage = "Sorry, please try again later. :(";

			ShowAlert(AlertType.Error, errorMessage);
			isBusy = false;
			return;
		}

		MetaPixelService.TrackCustom("SignUp");
		GoogleAnalyticsService.Track("sign_up_complete");
		// Tracking fires before the parent is told, and only when no exception came back.
		await OnSignedUp.InvokeAsync(Model);
	}

	private async Task HandleKeyDown(KeyboardEventArgs args)
	{
		// The isBusy check stops Enter from starting a second submit while one is still in flight.
		if (args.Key == "Enter" && !isBusy)
		{
			await HandleSignUpAsync();
		}
	}

	private void HandleReCaptchaSuccess(string token)
	{
		// An empty token is rejected so that the submit button stays disabled in fallback mode.
		if (string.IsNullOrEmpty(token))
		{
			ShowAlert(AlertType.Error, "Empty response from ReCaptcha");
			return;
		}

		Model.ReCaptchaToken = token;
		StateHasChanged();
	}

	private void HandleReCaptchaExpired()
	{
		// Clearing the token disables the submit button in fallback mode until the widget is
		// solved again.
		Model.ReCaptchaToken = "";
		Logger.LogError("Recaptcha expired during sign up");
		ShowAlert(AlertType.Error,
			"ReCaptcha has expired, please check the I'm not a robot again.");
	}

	private void HandleReCaptchaError()
	{
		Model.ReCaptchaToken = "";
		Logger.LogError("Recaptcha attempt failed during sign up");
		ShowAlert(AlertType.Error,
			"ReCaptcha has failed, please check the I'm not a robot again.");
	}

	private void ShowAlert(AlertType type, string message)
	{
		AlertType = type;
		AlertMessage = message;
		// StateHasChanged is called explicitly because ShowAlert is also reached from code paths
		// that Blazor doesn't re-render automatically.
		StateHasChanged();
	}

	private void HideAlert()
	{
		// AlertType is left as it was and only replaced by the next ShowAlert.
		AlertMessage = "";
		StateHasChanged();
	}

	private void HandleFirstNameBlur()
	{
		// An empty name is left in its current state on blur. Submitting flags it through
		// IsNameValid.
		if (string.IsNullOrEmpty(Model.FirstName))
		{
			return;
		}

		FirstNameFormState = ValidationUtility.IsNameValid(Model.FirstName) ? FormState.Success : FormState.Error;
	}

	private void HandleLastNameBlur()
	{
		if (string.IsNullOrEmpty(Model.LastName))
		{
			return;
		}

		LastNameFormState = ValidationUtility.IsNameValid(Model.LastName) ? FormState.Success : FormState.Error;
	}

	private bool changedMarketingAgreementManually = false;
	/// <summary>
	/// Starts true, so the marketing checkbox is hidden until SetIsUserNomGDPRAsync sets it. It
	/// becomes false when the lookup fails or the country is unknown.
	/// </summary>
	private bool isUserNonGDPR = true;

	private void HandlePhoneCodeChanged(CountryCode value)
	{
		if (changedMarketingAgreementManually)
		{
			return;
		}

		Model.AgreeToReceiveUpdates = UserService.IsUserNonGDPR(value);
		StateHasChanged();
	}

	private void HandleManualUpdatesChange(bool value)
	{
		changedMarketingAgreementManually = true;
	}

	private void CheckSignData()
	{
		// Requires accepted terms plus a valid username, password, email and both names. The
		// username length minimum is not part of this check.
		canProceed = Model.AgreeToTerms &&
		             ValidationUtility.IsUsernameValid(Model.Username) &&
		             ValidationUtility.IsPasswordValid(Model.Password) &&
		             ValidationUtility.IsEmailValid(Model.Email) &&
		             ValidationUtility.IsNameValid(Model.FirstName) &&
		             ValidationUtility.IsNameValid(Model.LastName);

		// Re-renders so the submit button's class follows the new canProceed value.
		StateHasChanged();
	}

	private bool canProceed = false;
	private bool isBusy = false;

	private async Task SetIsUserNomGDPRAsync()
	{
		// Gets the user's country as an ISO2 string. Both a failed call and an unrecognized code
		// leave the marketing checkbox visible, with Model.AgreeToReceiveUpdates left as the Model
		// had it.
		Result<string> result = await ProfileClient.GetCountryAsync();

		if (result.Exception == null)
		{
			// A null value is passed as an empty string. A result equal to the CountryCode default
			// is treated as unknown.
			CountryCode countryCode = CountryUtility.GetCountryCodeByISO2(result.Value ?? "");

			if (countryCode == default)
			{
				isUserNonGDPR = false;
			}
			else
			{
				isUserNonGDPR = UserService.IsUserNonGDPR(countryCode);

				if (isUserNonGDPR)
				{
					// For non-GDPR countries, marketing agreement is set to true. The checkbox is
					// hidden, so the user doesn't see this choice.
					Model.AgreeToReceiveUpdates = true;
				}
			}
		}
		else
		{
			isUserNonGDPR = false;
		}
	}
}
