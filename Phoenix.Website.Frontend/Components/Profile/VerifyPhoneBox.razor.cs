/*
 * Runs phone verification as a three-state panel: phone entry when neither IsVerify nor IsVerified
 * is set, code entry when IsVerify is set, and a verified summary when IsVerified is set. On
 * initialization it reads the phone and verified flag from UserService and subscribes to its
 * phone-changed and phone-verified events, which Dispose detaches. Submitting a number saves it
 * through ChangePhoneNumberAsync and then requests an SMS. Submitting a code calls
 * VerifyPhoneNumberAsync and raises OnVerified, and resending starts a per-second countdown from
 * the configured SMS cooldown. Messages go to the parent's callbacks in the sign-up flow and to
 * AlertService otherwise, apart from SMS send errors after saving a number.
 */
using Phoenix.Common.Data;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Settings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Profile
{
	public class VerifyPhoneBox : ComponentBase, IDisposable
	{
		/// <summary>
		/// Scoped-CSS marker attached to each emitted element; the raw markup strings below embed
		/// the same identifier literally, so changing this constant means changing them too.
		/// </summary>
		private const string ScopeAttribute = "b-wrkphbclck";

		[Inject] protected UserService UserService { get; set; }
		[Inject] protected AlertService AlertService { get; set; }

		/// <summary>
		/// When true, success and error text goes to OnSuccessMessage and OnErrorMessage for the
		/// parent to display, instead of being shown through AlertService.
		/// </summary>
		[Parameter] public bool IsSignUpFlow { get; set; }
		[Parameter] public EventCallback<string> OnErrorMessage { get; set; }
		[Parameter] public EventCallback<string> OnSuccessMessage { get; set; }
		[Parameter] public EventCallback OnVerified { get; set; }

        [Inject] private MetaPixelService MetaPixelService { get; set; }
        [Inject] private GoogleAnalyticsService GoogleAnalyticsService { get; set; }
        [Inject] private SharedSettings SharedSettings { get; set; }

		PhoneNumber Phone { get; set; } = new PhoneNumber();
		string VerificationCode { get; set; } = "";
		/// <summary>
		/// Countdown value shown in the resend text; it is set and decremented only by
		/// EnableSendCodeButtonAfterCooldown.
		/// </summary>
		int SecondsUntilNextChanceToSendCode { get; set; }

		bool IsSendCodeButtonDisabled { get; set; }
        bool IsCodeSent { get; set; }

		FormState VerificationCodeField { get; set; }
		FormState PhoneNumberField { get; set; }
		bool IsPhoneNumberValid { get; set; }
		bool IsSendVerificationCodeButtonBusy { get; set; }
		bool IsBusy { get; set; }
		/// <summary>
		/// IsVerify selects the code-entry view and IsVerified the verified view; with both false
		/// the phone-entry form is shown.
		/// </summary>
		bool IsVerify { get; set; }
		bool IsVerified { get; set; }
		bool ShowChangePhoneNumberModal { get; set; }

		/// <summary>
		/// Set to true to tell MultipleInput to empty its boxes; HandleInputsCleared lowers it
		/// again once the input reports back, so a later true reaches the input as a change.
		/// </summary>
		bool IsClearInputs { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Phone-entry state; the same condition guards the verify button below, so the form
			// and its button always appear together.
			if (!IsVerify && !IsVerified)
			{
				builder.OpenElement(0, "div");
				builder.AddAttribute(1, "class", "form-grid p-0");
				builder.AddAttribute(2, ScopeAttribute);
				builder.OpenElement(3, "div");
				builder.AddAttribute(4, "class", "form-item form-item label");
				builder.AddAttribute(5, ScopeAttribute);
				builder.AddMarkupContent(6, "<label b-wrkphbclck>Phone number</label>\n\t\t\t");
				builder.OpenElement(7, "div");
				builder.AddAttribute(8, "class", "form-input-group input-placeholder mt-0");
				builder.AddAttribute(9, ScopeAttribute);
				builder.OpenComponent<OldPhoneNumberInput>(10);
				// FirstOrDefault yields null when the phone's country code is not in the list,
				// which leaves the input without a preselected country.
				builder.AddComponentParameter(11, "Value", CountryData.countryDataList.FirstOrDefault(x => x.CountryCode == Phone.CountryCode));
				builder.AddComponentParameter(12, "Phone", Phone);
				builder.AddComponentParameter(13, "OnChange", EventCallback.Factory.Create<(PhoneNumber, FormState)>(this, HandleOldPhoneNumberInput));
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.OpenElement(14, "aside");
			builder.AddAttribute(15, "class", "d-flex flex-column gap-3");
			builder.AddAttribute(16, ScopeAttribute);
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "verify-phone-wrapper");
			builder.AddAttribute(19, ScopeAttribute);

			if (!IsVerify && !IsVerified)
			{
				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "verification-code-wrapper");
				builder.AddAttribute(22, ScopeAttribute);
				builder.OpenComponent<Button>(23);
				builder.AddComponentParameter(24, "TestId", "verify-phone-button");
				builder.AddComponentParameter(25, "IsBusy", IsBusy);
				builder.AddComponentParameter(26, "ClassName", "dark");
				builder.AddComponentParameter(27, "Image", "/Assets/Icons/shield-tick.svg");
				builder.AddComponentParameter(28, "Text", "Verify phone");
				builder.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create(this, HandleVerifyClickedAsync));
				builder.CloseComponent();
				builder.CloseElement();
			}
			else
			{
				// Header shared by the code-entry and verified views: the verified text when
				// IsVerified, otherwise an empty title over the prompt that a code was sent.
				builder.OpenComponent<ImageWithText>(30);
				builder.AddComponentParameter(31, "ClassName", "mb-md-3");
				builder.AddComponentParameter(32, "TestId", "verify-phone-box-header");
				builder.AddComponentParameter(33, "Image", "");
				builder.AddComponentParameter(34, "Text", IsVerified ? "Your phone is verified" : "");
				builder.AddComponentParameter(35, "SubText", IsVerified ? "Phone successfully connected and your profile is safe." : "We sent a verification code to:");
				builder.CloseComponent();
			}

			if (IsVerify)
			{
				builder.OpenElement(36, "div");
				builder.AddAttribute(37, "class", "verification-code-wrapper");
				builder.AddAttribute(38, ScopeAttribute);
				builder.OpenElement(39, "div");
				builder.AddAttribute(40, "class", "phone-input-wrapper d-flex justify-content-between");
				builder.AddAttribute(41, ScopeAttribute);
				builder.OpenComponent<ImageWithText>(42);
				builder.AddComponentParameter(43, "ClassName", "tel input-placeholder");
				// First requires Phone.CountryCode to appear in CountryData.countryDataList,
				// otherwise rendering throws; the matched code is the phone's own code and builds
				// the flag path.
				builder.AddComponentParameter(44, "Image", $"/Assets/Countries/{CountryData.countryDataList.First(x => x.CountryCode == Phone.CountryCode).CountryCode}.svg");
				builder.AddComponentParameter(45, "Text", Phone.ToString());
				builder.AddComponentParameter(46, "TestId", "phone-wrapper");
				builder.CloseComponent();
				builder.AddMarkupContent(47, "\n\t\t\t\t\t");
				builder.OpenComponent<Button>(48);
				builder.AddComponentParameter(49, "TestId", "change-phone-number-button");
				builder.AddComponentParameter(50, "ClassName", "change-phone-button no-border m-0 py-0 h-initial");
				builder.AddComponentParameter(51, "Text", "Change");
				builder.AddComponentParameter(52, "OnClick", EventCallback.Factory.Create(this, OnChangeAsync));
				builder.CloseComponent();
				builder.CloseElement();
				builder.AddMarkupContent(53, "\n\t\t\t\t");
				builder.OpenElement(54, "div");
				builder.AddAttribute(55, "class", "d-flex flex-column gap-3");
				builder.AddAttribute(56, ScopeAttribute);
				builder.AddMarkupContent(57, "<p class=\"text-center mt-3 mb-0\" b-wrkphbclck>Please enter the verification code:</p>\n\t\t\t\t\t");
				builder.OpenComponent<MultipleInput>(58);
				builder.AddComponentParameter(59, "ClassName", "w-auto");
				builder.AddComponentParameter(60, "TestId", "verification-code-box-input");
				builder.AddComponentParameter(61, "Value", VerificationCode);
				builder.AddComponentParameter(62, "IsClearInputs", IsClearInputs);
				builder.AddComponentParameter(63, "OnInputsCleared", EventCallback.Factory.Create<bool>(this, HandleInputsCleared));
				builder.AddComponentParameter(64, "OnChange", EventCallback.Factory.Create<string>(this, HandleVerificationCodeInput));
				// Filling the last box submits the code through HandleLastInputAsync without a
				// click on the verify button.
				builder.AddComponentParameter(65, "OnLastInput", EventCallback.Factory.Create(this, HandleLastInputAsync));
				builder.CloseComponent();
				builder.AddMarkupContent(66, "\n\n\t\t\t\t\t");
				builder.OpenElement(67, "div");
				builder.AddAttribute(68, "class", "verify-button-group mt-2");
				builder.AddAttribute(69, ScopeAttribute);
				builder.OpenComponent<Button>(70);
				builder.AddComponentParameter(71, "TestId", "phone-number-verified-button");
				builder.AddComponentParameter(72, "ClassName", "dark m-0");
				builder.AddComponentParameter(73, "Image", "/Assets/Icons/shield-tick.svg");
				builder.AddComponentParameter(74, "Text", "Verify phone");
				builder.AddComponentParameter(75, "IsBusy", IsBusy);
				builder.AddComponentParameter(76, "OnClick", EventCallback.Factory.Create(this, HandleVerifiedClickedAsync));
				builder.CloseComponent();
				builder.CloseElement();
				builder.AddMarkupContent(77, "\n\n\t\t\t\t\t");
				builder.OpenElement(78, "div");
				builder.AddAttribute(79, "class", "send-again");
				builder.AddAttribute(80, ScopeAttribute);
				builder.OpenElement(81, "div");
				builder.AddAttribute(82, "class", "receive-wrapper form-item");
				builder.AddAttribute(83, ScopeAttribute);
				// While the cooldown runs the text counts down, for example from "Resend code in
				// 30 seconds" to 0, and the Send again button is left out entirely.
				builder.AddContent(84, IsSendCodeButtonDisabled ? $"Resend code in {SecondsUntilNextChanceToSendCode} seconds" : "Didn't receive our verification code?");
				if (!IsSendCodeButtonDisabled)
				{
					builder.OpenComponent<Button>(85);
					builder.AddComponentParameter(86, "ClassName", "text p-0 accented");
					builder.AddComponentParameter(87, "TestId", "send-again-button");
					builder.AddComponentParameter(88, "IsDisabled", IsSendCodeButtonDisabled);
					builder.AddComponentParameter(89, "Type", "button");
					builder.AddComponentParameter(90, "Text", "Send again");
					builder.AddComponentParameter(91, "OnClick", EventCallback.Factory.Create(this, HandleSendVerificationCodeClickedAsync));
					builder.CloseComponent();
				}
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}

			if (IsVerified)
			{
				builder.OpenElement(92, "div");
				builder.AddAttribute(93, "class", "verification-code-wrapper");
				builder.AddAttribute(94, ScopeAttribute);
				builder.OpenElement(95, "div");
				builder.AddAttribute(96, "class", "form-item option");
				builder.AddAttribute(97, ScopeAttribute);
				builder.OpenComponent<ImageWithText>(98);
				builder.AddComponentParameter(99, "ClassName", "tel input-placeholder");
				builder.AddComponentParameter(100, "Image", $"/Assets/Countries/{CountryData.countryDataList.First(x => x.CountryCode == Phone.CountryCode).CountryCode}.svg");
				builder.AddComponentParameter(101, "Text", Phone.ToString());
				builder.AddComponentParameter(102, "TestId", "phone-wrapper");
				builder.CloseComponent();
				builder.AddMarkupContent(103, "\n\t\t\t\t\t");
				builder.OpenComponent<Button>(104);
				builder.AddComponentParameter(105, "TestId", "change-phone-number-button");
				builder.AddComponentParameter(106, "ClassName", "no-border placeholder-button");
				builder.AddComponentParameter(107, "Text", "Change");
				builder.AddComponentParameter(108, "OnClick", EventCallback.Factory.Create(this, OnChangeAsync));
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(109, "\n\n");
			// Rendered in every state, so the reference capture sets _changePhoneDialog before
			// either Change button can be clicked.
			builder.OpenComponent<ChangePhoneNumberDialog>(110);
			builder.AddComponentReferenceCapture(111, value => _changePhoneDialog = (ChangePhoneNumberDialog)value);
			builder.CloseComponent();
		}

		/// <summary>
		/// Reads the initial state from UserService.User, which must be non-null here. It opens
		/// straight into code entry when a number is already stored but not yet verified.
		/// </summary>
		protected override void OnInitialized()
		{
            Phone = UserService.User.Phone;
            IsVerified = UserService.User.IsPhoneNumberVerified;
			IsVerify = !string.IsNullOrEmpty(Phone?.Number) && !IsVerified;
            // These subscriptions keep the view in step with phone changes and verifications
            // raised elsewhere; Dispose removes both so the service's events no longer point at a
            // disposed component.
            UserService.OnChangePhoneNumber += UserService_OnChangePhoneNumber;
			UserService.OnPhoneNumberVerified += UserService_OnPhoneNumberVerified;
        }

		public void Dispose()
		{
			UserService.OnChangePhoneNumber -= UserService_OnChangePhoneNumber;
			UserService.OnPhoneNumberVerified -= UserService_OnPhoneNumberVerified;
		}

        protected override void OnAfterRender(bool firstRender)
        {
	        // Analytics for the start of verification fire once per component instance, after its
	        // first render.
	        if (firstRender)
	        {
		        MetaPixelService.TrackCustom("InitiateVerifyPhone");
		        GoogleAnalyticsService.Track("verify_phone_start");
	        }
        }

        /// <summary>
        /// UserService raises these handlers rather than a UI event, so they call StateHasChanged
        /// themselves to re-render.
        /// </summary>
        private void UserService_OnChangePhoneNumber()
		{
            Phone = UserService.User.Phone;
            StateHasChanged();
        }

        private void UserService_OnPhoneNumberVerified()
        {
            IsVerified = UserService.User.IsPhoneNumberVerified;
            // IsVerify is derived after IsVerified is refreshed, so a phone that is now verified
            // leaves code entry.
            IsVerify = !string.IsNullOrEmpty(Phone.Number) && !IsVerified;
			MetaPixelService.TrackCustom("VerifyPhone");
			GoogleAnalyticsService.Track("verify_phone_complete");
			// BecomeBidder is tracked only when the service reports the user as a verified bidder
			// after this verification.
			if (UserService.IsVerifiedBidder())
			{
				MetaPixelService.TrackCustom("BecomeBidder");
				GoogleAnalyticsService.Track("become_bidder");
			}
            StateHasChanged();
        }

        /// <summary>
        /// Copies the input's country code, prefix and number into Phone field by field and turns a
        /// whitespace-only number into an empty string. No StateHasChanged is needed, because the
        /// callback was created with this component as receiver and that re-renders it after the
        /// handler.
        /// </summary>
        void HandleOldPhoneNumberInput((PhoneNumber, FormState) value)
		{
			Phone.CountryCode = value.Item1.CountryCode;
			Phone.Prefix = value.Item1.Prefix;
			Phone.Number = !string.IsNullOrWhiteSpace(value.Item1.Number) ? value.Item1.Number : "";

			PhoneNumberField = value.Item2;

			// IsPhoneNumberValid is true only for a non-empty number whose field state is not
			// Error.
			if (!string.IsNullOrEmpty(Phone.Number) && value.Item2 != FormState.Error)
			{
				IsPhoneNumberValid = true;
			}
			else
			{
				IsPhoneNumberValid = false;
			}
		}

		async Task HandleLastInputAsync()
		{
			await HandleVerifiedClickedAsync();
		}

		void HandleVerificationCodeInput(string value)
		{
			VerificationCodeField = FormState.Normal;
			// Codes are upper-cased with the current culture, so "ab12" is stored as "AB12" before
			// it is sent.
			VerificationCode = value.ToUpper();
		}

		async Task HandleVerifyClickedAsync()
		{
			// The empty check runs before zeros are trimmed, so a number made only of zeros passes
			// it and is saved as an empty number.
			if (string.IsNullOrEmpty(Phone.Number))
				return;

			// Leading zeros are dropped in place on Phone before the DTO wraps the same Phone
			// object; for example "0612345678" becomes "612345678".
			Phone.Number = Phone.Number.TrimStart('0');
			UserDto dto = new UserDto { Phone = Phone };

			IsBusy = true;
			var changePhoneNumberResult = await UserService.ChangePhoneNumberAsync(dto);
			IsBusy = false;

			// A failed save stops the flow before any SMS is requested and leaves the view in
			// phone entry.
			if (changePhoneNumberResult.Exception != null)
			{
				if (IsSignUpFlow)
				{
					await OnErrorMessage.InvokeAsync("Something went wrong. Please try again later.");
				}
				else
				{
					AlertService.Add(AlertType.Error, "Something went wrong. Please try again later.");
				}

				return;
			}

			// IsVerify is computed from IsVerified as it stood before the save, and IsVerified is
			// refreshed afterwards; with an unverified phone this switches the view to code entry.
			IsVerify = !string.IsNullOrEmpty(Phone.Number) && !IsVerified;
			IsVerified = UserService.User.IsPhoneNumberVerified;

			// The code goes to the number just saved. Failures here always go through
			// AlertService, which shows the exception's own message when the SMS cannot be sent,
			// and the view still moves to code entry.
			var sendVerificationPhoneResult = await UserService.SendVerificationPhoneAsync(dto.Phone);
			if (sendVerificationPhoneResult.Exception != null)
			{
				if (sendVerificationPhoneResult.Exception is CannotSendSmsValidationCodeException cannotSendSmsValidationCodeException)
				{
					AlertService.Add(AlertType.Error, cannotSendSmsValidationCodeException.Message);
				}
				else
				{
					AlertService.Add(AlertType.Error, "Something went wrong. Please try again later.");	
				}
			}

			StateHasChanged();
		}

		async Task HandleSendVerificationCodeClickedAsync()
		{
			// Guards against a click arriving while the cooldown runs; the button is also not
			// rendered during that time.
			if (IsSendCodeButtonDisabled)
				return;

			IsSendVerificationCodeButtonBusy = true;
            // Sends to the number held on UserService.User, not to the local Phone.
            var result = await UserService.SendVerificationPhoneAsync(UserService.User.Phone);
            IsSendVerificationCodeButtonBusy = false;

			if (result.Exception != null)
			{
				if (IsSignUpFlow)
				{
					await OnErrorMessage.InvokeAsync
						("Something went wrong while sending the verification code, please try again later.");
				}
				else
				{
					if (result.Exception is CannotSendSmsValidationCodeException cannotSendSmsValidationCodeException)
					{
						AlertService.Add(AlertType.Error, cannotSendSmsValidationCodeException.Message);
					}
					else
					{
						AlertService.Add(AlertType.Error, "Something went wrong while sending the verification code, please try again later.");
					}
				}

				return;
			}

			// On success the previous code is discarded and the input boxes are told to clear.
			VerificationCode = "";
			IsClearInputs = true;
			VerificationCodeField = FormState.Normal;

			if (IsSignUpFlow)
			{
				await OnSuccessMessage.InvokeAsync("A verification code has been successfully sent to your phone number.");
			}
			else
			{
				AlertService.Add(AlertType.Success, "A verification code has been successfully sent to your phone number.");
			}

			// The button is disabled before the countdown starts. The countdown is started without
			// await, so this handler returns while the countdown keeps running and re-rendering.
			IsSendCodeButtonDisabled = true;
			EnableSendCodeButtonAfterCooldown();
			IsVerify = !string.IsNullOrEmpty(Phone.Number) && !IsVerified;
            IsVerified = UserService.User.IsPhoneNumberVerified;
		}

		void HandleInputsCleared()
		{
			IsClearInputs = false;
			StateHasChanged();
		}

		async Task HandleVerifiedClickedAsync()
		{
			// Submits the entered code together with the user's email, or an empty email when
			// there is no user.
			VerificationCodeField = string.IsNullOrEmpty(VerificationCode) ? FormState.Error : FormState.Normal;

			// Don't process before finishing client side validation
			if (string.IsNullOrEmpty(VerificationCode))
				return;

			PhoneNumberVerificationDto dto = new()
			{
				Email = UserService.User?.Email ?? "",
				Code = VerificationCode
			};

			IsBusy = true;
			// Re-rendering before and after the request shows the busy state on the verify button
			// while the request is pending.
			StateHasChanged();
			var result = await UserService.VerifyPhoneNumberAsync(dto);
			IsBusy = false;
			StateHasChanged();

			// Any failure from the service is reported as an invalid code.
			if (result.Exception != null)
			{
				if (IsSignUpFlow)
				{
					await OnErrorMessage.InvokeAsync("Please enter a valid code.");
				}
				else
				{
					AlertService.Add(AlertType.Error, "Please enter a valid code.");
				}

				return;
			}

			if (IsSignUpFlow)
			{
				await OnSuccessMessage.InvokeAsync("Your phone number has been verified successfully.");
			}
			else
			{
				AlertService.Add(AlertType.Success, "Your phone number has been verified successfully.");
			}

			// State is updated and rendered before OnVerified is raised, so the parent sees the
			// verified view already in place.
			IsVerify = !string.IsNullOrEmpty(Phone.Number) && !IsVerified;
            IsVerified = UserService.User.IsPhoneNumberVerified;
			StateHasChanged();

			await OnVerified.InvokeAsync();
		}

		/// <summary>
		/// Counts from SharedSettings.Phone.SmsCooldownInSeconds down to 0 inclusive, re-rendering
		/// and waiting one second at each step. A cooldown of 30 therefore takes 31 steps and
		/// re-enables the button about 31 seconds later, while a negative setting skips the loop
		/// and re-enables it at once.
		/// </summary>
		async Task EnableSendCodeButtonAfterCooldown()
		{
			SecondsUntilNextChanceToSendCode = SharedSettings.Phone.SmsCooldownInSeconds;

			for (int i = SecondsUntilNextChanceToSendCode; i >= 0; --i)
			{
				SecondsUntilNextChanceToSendCode = i;
				StateHasChanged();

				await Task.Delay(1000);
			}

			IsSendCodeButtonDisabled = false;
			StateHasChanged();
		}

		/// <summary>
		/// Asks for confirmation through the captured dialog. On confirm it returns to code entry
		/// with the code and input boxes cleared; on cancel nothing changes.
		/// </summary>
		async Task OnChangeAsync()
		{
			var confirm = await _changePhoneDialog.ShowAsync();
			if (!confirm)
				return;

			IsVerified = false;
			IsVerify = true;
			VerificationCode = "";
			IsClearInputs = true;
			VerificationCodeField = FormState.Normal;
			StateHasChanged();
		}

		ChangePhoneNumberDialog _changePhoneDialog;
	}
}
