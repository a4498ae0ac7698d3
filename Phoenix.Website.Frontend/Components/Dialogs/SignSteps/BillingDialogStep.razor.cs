/*
 * Collects a billing address in a dialog step, prefilled from the signed-in user's stored address,
 * then validates and saves it through the user service. The input handlers write each field into
 * one shared AddressDto. Pressing Enter or saving runs the sign-in check, then ValidateAddress,
 * then the profile update. On success the cached user takes that same Address instance, analytics
 * events are sent and OnSaved is raised. On failure an error alert is shown and IsBusy is cleared.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Address;
using System.Linq;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class BillingDialogStep : ComponentBase
{
    #region Properties

    private AddressDto Address { get; set; } = new();

    private AlertType AlertType = AlertType.None;

    private string AlertMessage = "";

    [Parameter]
    public bool CanSkip { get; set; } = false;

    [Parameter]
    public EventCallback OnSaved { get; set; }

    [Parameter]
    public EventCallback OnSkipClicked { get; set; }

    [Parameter]
    public string TestId { get; set; }


    [Inject]
    protected UserService UserService { get; set; }

    [Inject]
    protected AlertService AlertService { get; set; }

    [Inject]
    private MetaPixelService MetaPixelService { get; set; }

    [Inject]
    private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

    private bool IsBusy { get; set; }

    #endregion

    #region Lifecycle Methods

    protected override void OnInitialized()
    {
        // Each field is copied into a new DTO, so typing does not touch the cached user's address
        // before a save. A missing user or address yields empty strings and country code 0, which
        // validation reads as "no country selected".
        Address = new()
        {
            StateName = UserService.User?.Address?.StateName ?? "",
            CityName = UserService.User?.Address?.CityName ?? "",
            CountryCode = UserService.User?.Address?.CountryCode ?? 0,
            PostalCode = UserService.User?.Address?.PostalCode ?? "",
            Line1 = UserService.User?.Address?.Line1 ?? ""
        };
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // firstRender is true only on a component's first render, so the start events are sent
        // once per dialog instance.
        if (firstRender)
        {
            MetaPixelService.TrackCustom("InitiateAddAddress");
            GoogleAnalyticsService.Track("add_address_start");
        }
    }

    private async Task HandleKeyDown(KeyboardEventArgs args)
    {
        // IsBusy stops Enter from starting a second save while an update is still awaiting.
        if (args.Key == "Enter" && !IsBusy)
        {
            await HandleSaveAddressAsync();
        }
    }

    #endregion

    #region Methods
    /// <summary>
    /// The checks run in a fixed order and stop at the first failure, so only one message shows at
    /// a time. For example, an empty Line1 plus an empty city reports only the address message. A
    /// city such as "Paris 2" fails because it contains a digit. State is required only for US
    /// addresses.
    /// </summary>
    private bool ValidateAddress()
    {
        if (string.IsNullOrWhiteSpace(Address.Line1))
        {
            ShowAlert(AlertType.Error, "Please enter your address.");
            return false;
        }

        if (string.IsNullOrWhiteSpace(Address.CityName) || Address.CityName.Any(char.IsDigit))
        {
            ShowAlert(AlertType.Error, "Please enter a city name.");
            return false;
        }

        if (Address.CountryCode == 0)
        {
            ShowAlert(AlertType.Error, "Please select a country.");
            return false;
        }

        if (Address.CountryCode == Phoenix.Common.Enums.CountryCode.US && string.IsNullOrWhiteSpace(Address.StateName))
        {
            ShowAlert(AlertType.Error, "Please enter a valid state name.");
            return false;
        }

        if (string.IsNullOrWhiteSpace(Address.PostalCode))
        {
            ShowAlert(AlertType.Error, "Please enter a valid postal code.");
            return false;
        }

        return true;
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

    private void HandleAddressInput(string value)
    {
        Address.Line1 = value;
    }

    private void HandleCityInput(string value)
    {
        Address.CityName = value;
    }

    private void HandleCountrySelect(Phoenix.Common.Data.CountryData country)
    {
        Address.CountryCode = country.CountryCode;
    }

    private void HandleStateInput(string value)
    {
        Address.StateName = value;
    }

    private void HandleZipCodeInput(string value)
    {
        Address.PostalCode = value;
    }

    private async Task HandleSaveAddressAsync()
    {
        if (UserService.User is null)
        {
            ShowAlert(AlertType.Error, "Please sign in.");
            return;
        }

        if (!ValidateAddress())
        {
            return;
        }

        // Rendering here, before the await, lets the busy state appear while the request is in
        // flight.
        IsBusy = true;
        StateHasChanged();

        // Only Address is set on the outgoing user DTO.
        var user = new Shared.Data.UserDto()
        {
            Address = Address
        };

        var result = await UserService.UpdateUserProfileAsync(user);

        // Success is judged only by the result carrying no exception.
        if (result.Exception != null)
        {
            ShowAlert(AlertType.Error, "Could not update your address.");

            IsBusy = false;
            StateHasChanged();

            return;
        }

        // The cached user now references this component's Address object rather than a copy.
        UserService.User.Address = Address;
        IsBusy = false;
        HideAlert();
        StateHasChanged();

        MetaPixelService.TrackCustom("AddAddress");
        GoogleAnalyticsService.Track("add_address_complete");

        // The bidder events are checked after the address is stored and fire only when the user
        // service reports a verified bidder.
        if (UserService.IsVerifiedBidder())
        {
            MetaPixelService.TrackCustom("BecomeBidder");
            GoogleAnalyticsService.Track("become_bidder");
        }

        // The parent is notified last, after state and tracking have been updated.
        await OnSaved.InvokeAsync();
    }
    #endregion
}
