/*
 * Code-behind for a Blazor dialog step that collects a payment card and, unless ShowCardOnly is
 * set, a billing address, phone number and card holder name. Each input handler stores its value
 * and calls CheckBillingData, which recomputes canProceed. HandleAddCardAsync and
 * HandleRegisterToBidAsync check the inputs again, ask the JavaScript Stripe interop for a token
 * and pass it to CardService. On success they mark the cached user as having a valid card, send
 * analytics events and invoke OnAdded. The isBusy flag makes a second submit return early while a
 * request is still being awaited.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Address;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class AddCardStep : ComponentBase
{
	[Parameter] public EventCallback OnAdded { get; set; }
	[Parameter] public EventCallback OnSkipClicked { get; set; }
	[Parameter] public bool CanSkip { get; set; }
	[Parameter] public string TestId { get; set; }
	[Parameter] public bool ShowCardOnly { get; set; }
	[Parameter] public bool HideStripeElements { get; set; }

	[Inject] protected IJSRuntime JSRuntime { get; set; }
	[Inject] protected UserService UserService { get; set; }
	[Inject] protected CardService CardService { get; set; }
	[Inject] protected AlertService AlertService { get; set; }
	[Inject] protected ILogger<ForgotPasswordStep> Logger { get; set; }
	[Inject] private IJSRuntime JsRuntime { get; set; }
	[Inject] private MetaPixelService MetaPixelService { get; set; }
	[Inject] private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

	private string CardHolderName { get; set; } = "";
	private string AlertMessage { get; set; } = "";
	private AlertType AlertType { get; set; }
	private PhoneNumber phone = new();
	private AddressDto addressDto = new();

	protected override void OnInitialized()
	{
		// Copies the user's stored address into a new DTO, with empty strings and a default
		// country code as fallbacks, so validation and the input handlers never meet null when
		// there is no user or no address.
		addressDto = new AddressDto()
		{
			CountryCode = UserService.User?.Address?.CountryCode ?? new CountryCode(),
			StateName = UserService.User?.Address?.StateName ?? "",
			CityName = UserService.User?.Address?.CityName ?? "",
			PostalCode = UserService.User?.Address?.PostalCode ?? "",
			Line1 = UserService.User?.Address?.Line1 ?? ""
		};
		// The phone number gets the same fallbacks, so phone.ToString() can be validated even for
		// a user with no phone.
		phone = new PhoneNumber()
		{
			CountryCode = UserService.User?.Phone?.CountryCode ?? new CountryCode(),
			Number = UserService.User?.Phone?.Number ?? "",
			Prefix = UserService.User?.Phone?.Prefix ?? ""
		};
	}

	protected override void OnAfterRender(bool firstRender)
	{
		// firstRender is true only on the first render, so the start events fire once for each
		// instance of the component.
		if (firstRender)
		{
			MetaPixelService.TrackCustom("InitiateAddCC");
			GoogleAnalyticsService.Track("add_your_card_start");
		}
	}

	private void HandleCardNameInput(string value)
	{
		CardHolderName = value ?? "";
		// A non-empty name marks the field Ok; an empty string puts it back to Initial.
		CardHolderNameField = value != "" ? FormState.Ok : FormState.Initial;
		CheckBillingData();
	}

	private async Task HandleAddCardAsync()
	{
		// Read before anything else so the check after a successful add can tell whether this card
		// made the user a verified bidder.
		bool wasBidderVerified = UserService.IsVerifiedBidder();

		// The checks run in order and stop at the first failure, so only one message shows. For
		// example, an empty name with an incomplete card number shows the name message.
		if (isBusy) return;
		if (UserService.User == null)
		{
			ShowAlert(AlertType.Error, "Please sign in.");
			return;
		}

		if (string.IsNullOrEmpty(CardHolderName))
		{
			ShowAlert(AlertType.Error, "Please enter the card holder's name.");
			return;
		}

		if (!isCardNumberComplete)
		{
			ShowAlert(AlertType.Error, "Please enter your card number.");
			return;
		}

		if (!isCardExpiryDateComplete)
		{
			ShowAlert(AlertType.Error, "Please enter your expiry date.");
			return;
		}

		if (!isCardCvcComplete)
		{
			ShowAlert(AlertType.Error, "Please enter your card's CVC.");
			return;
		}

		isBusy = true;
		// The component keeps only completion flags for the card fields. The token is built on the
		// JavaScript side, and only the holder name is passed in.
		var token = await JSRuntime.InvokeAsync<StripeTokenDto>("Interop.Stripe.CreateToken", CardHolderName);

		Result result = await CardService.AddCardAsync(token);
		// Cleared before the result is inspected, so a failed add leaves the form ready to submit
		// again.
		isBusy = false;

		if (result.Exception != null)
		{
			// A StripeException's own message is shown to the user. Any other exception gets a
			// generic message. Both cases are logged.
			if (result.Exception is StripeException stripeException)
			{
				ShowAlert(AlertType.Error, stripeException.Message);
				Logger.LogError("Failed to add payment card due to exception:\n{Exception}", result.Exception);
				return;
			}

			ShowAlert(AlertType.Error, "There was an error adding your payment card. Please try again later.");
			Logger.LogError("Failed to add payment card due to exception:\n{Exception}", result.Exception);
			return;
		}

		HideAlert();
		// Updates the cached user object in place, then re-renders.
		UserService.User.HasValidCard = true;
		StateHasChanged();
		MetaPixelService.TrackCustom("AddCC");
		GoogleAnalyticsService.Track("add_your_card_complete");

		// Fires only when the bidder status went from false to true during this call.
		if (!wasBidderVerified && UserService.IsVerifiedBidder())
		{
			MetaPixelService.TrackCustom("BecomeBidder");
			GoogleAnalyticsService.Track("become_bidder");
		}

		await OnAdded.InvokeAsync();
	}

	private async Task HandleRegisterToBidAsync()
	{
		if (isBusy) return;
		if (UserService.User == null)
		{
			ShowAlert(AlertType.Error, "Please sign in.");
			return;
		}

		if (string.IsNullOrEmpty(CardHolderName))
		{
			ShowAlert(AlertType.Error, "Please enter the card holder's name.");
			return;
		}

		if (!isCardNumberComplete)
		{
			ShowAlert(AlertType.Error, "Please enter your card number.");
			return;
		}

		if (!isCardExpiryDateComplete)
		{
			ShowAlert(AlertType.Error, "Please enter your expiry date.");
			return;
		}

		if (!isCardCvcComplete)
		{
			ShowAlert(AlertType.Error, "Please enter your card's CVC.");
			return;
		}

		// Register-to-bid also needs a valid phone and a complete address. ValidateAddress is
		// called with warnings on, so it shows its own alert.
		if (!ValidationUtility.IsPhoneNumberValid(phone.ToString()))
		{
			ShowAlert(AlertType.Error, "Please enter a valid phone number.");
			return;
		}

		if (!ValidateAddress(showWarning: true)) return;

		isBusy = true;
		// The profile is saved before any card token is created. If saving fails, the error is
		// logged and the method stops without an alert and without touching the card.
		Result result = await UserService.UpdateUserProfileAsync(new UserDto()
		{
			Phone = phone,
			Address = addressDto
		});

		if (result.Exception != null)
		{
			isBusy = false;
			Logger.LogError("Could not update user profile due to: {ex}", result.Exception);
			StateHasChanged();
			return;
		}

		var token = await JSRuntime.InvokeAsync<StripeTokenDto>("Interop.Stripe.CreateToken", CardHolderName);

		Result result2 = await CardService.AddCardAsync(token);
		isBusy = false;

		if (result2.Exception != null)
		{
			if (result2.Exception is StripeException stripeException)
			{
				ShowAlert(AlertType.Error, stripeException.Message);
				Logger.LogError("Failed to add payment card due to exception:\n{Exception}", result2.Exception);
				return;
			}

			ShowAlert(AlertType.Error, "There was an error adding your payment card. Please try again later.");
			Logger.LogError("Failed to add payment card due to exception:\n{Exception}", result2.Exception);
			return;
		}

		HideAlert();
		UserService.User.HasValidCard = true;
		StateHasChanged();
		MetaPixelService.TrackCustom("AddCC");
		GoogleAnalyticsService.Track("add_your_card_complete");

		// There is no earlier snapshot here, so BecomeBidder fires whenever the user is a verified
		// bidder after the add, even if they already were before it.
		if (UserService.IsVerifiedBidder())
		{
			MetaPixelService.TrackCustom("BecomeBidder");
			GoogleAnalyticsService.Track("become_bidder");
		}

		await OnAdded.InvokeAsync();
	}

	private void ShowAlert(AlertType type, string message)
	{
		AlertType = type;
		AlertMessage = message;
		StateHasChanged();
	}

	private void HideAlert()
	{
		AlertMessage = "";
		StateHasChanged();
	}

	private void HandlePhoneNumberChange((PhoneNumber Phone, FormState FormState) value)
	{
		// Builds a new PhoneNumber from the child component's values instead of keeping the passed
		// object.
		phone = new PhoneNumber()
		{
			CountryCode = value.Phone.CountryCode,
			Prefix = value.Phone.Prefix,
			Number = value.Phone.Number
		};
		phoneNumberFormState = value.FormState;
		CheckBillingData();
	}

	private void HandleAddressInput(string value)
	{
		addressDto.Line1 = value ?? "";
		CheckBillingData();
	}

	private void HandleCityInput(string value)
	{
		addressDto.CityName = value ?? "";
		CheckBillingData();
	}

	private void HandleCountrySelect(CountryData value)
	{
		addressDto.CountryCode = value.CountryCode;
		CheckBillingData();
	}

	private void HandleStateInput(string value)
	{
		addressDto.StateName = value ?? "";
		CheckBillingData();
	}

	private void HandleZipCodeInput(string value)
	{
		addressDto.PostalCode = value ?? "";
		CheckBillingData();
	}

	/// <summary>
	/// Returns false at the first failed rule. With showWarning false it only reports validity,
	/// which lets CheckBillingData call it on every keystroke without raising alerts.
	/// </summary>
	private bool ValidateAddress(bool showWarning = false)
	{
		if (string.IsNullOrWhiteSpace(addressDto.Line1))
		{
			if (!showWarning) return false;

			ShowAlert(AlertType.Error, "Please enter your address.");
			return false;
		}

		// A city containing any digit is rejected, so "Springfield 2" fails.
		if (string.IsNullOrWhiteSpace(addressDto.CityName) || addressDto.CityName.Any(char.IsDigit))
		{
			if (!showWarning) return false;

			ShowAlert(AlertType.Error, "Please enter a city name.");
			return false;
		}

		if (addressDto.CountryCode == CountryCode.Unknown)
		{
			if (!showWarning) return false;
			ShowAlert(AlertType.Error, "Please select a country.");
			return false;
		}

		// A state name is required only when the country is US.
		if (addressDto.CountryCode == CountryCode.US && string.IsNullOrWhiteSpace(addressDto.StateName))
		{
			if (!showWarning) return false;
			ShowAlert(AlertType.Error, "Please enter a valid state name.");
			return false;
		}

		if (string.IsNullOrWhiteSpace(addressDto.PostalCode))
		{
			if (!showWarning) return false;
			ShowAlert(AlertType.Error, "Please enter a valid postal code.");
			return false;
		}

		return true;
	}

	private void CheckBillingData()
	{
		// In card-only mode the name, phone and address are ignored; only the three card
		// completion flags count.
		if (ShowCardOnly)
		{
			canProceed = isCardCvcComplete && isCardExpiryDateComplete && isCardNumberComplete;
			StateHasChanged();
			return;
		}

		// The && operators short-circuit, so an invalid address skips the phone check. All six
		// conditions must hold for canProceed to be true.
		canProceed = ValidateAddress() &&
		             ValidationUtility.IsPhoneNumberValid(phone.ToString()) &&
		             !string.IsNullOrEmpty(CardHolderName) &&
		             isCardCvcComplete &&
		             isCardExpiryDateComplete &&
		             isCardNumberComplete;
		StateHasChanged();
	}

	/// <summary>
	/// These receive completion booleans for the card number, expiry and CVC fields and then
	/// recompute canProceed.
	/// </summary>
	private void HandleNumberChange(bool value)
	{
		isCardNumberComplete = value;
		CheckBillingData();
	}

	private void HandleExpiryChange(bool value)
	{
		isCardExpiryDateComplete = value;
		CheckBillingData();
	}

	private void HandleCvcChange(bool value)
	{
		isCardCvcComplete = value;
		CheckBillingData();
	}

	private bool isBusy;
	private FormState phoneNumberFormState = FormState.Initial;
	private FormState CardHolderNameField = FormState.Initial;
	private bool canProceed;
	private bool isCardNumberComplete = false;
	private bool isCardExpiryDateComplete = false;
	private bool isCardCvcComplete = false;
}
