/*
 * Keeps the signed-in user on the client and wraps the auth and profile API calls that change it.
 * The user lives in ApplicationState, and successful calls update it and then raise a matching
 * event. OnUserChanged is also handled by this service itself, which reconnects the hub
 * connection. Server pushes on "OnUserReceived" overwrite verification and ban flags.
 * ApplyTotalBan folds the general ban into the comment and bid bans after sign-in, reload and each
 * push.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Common;
using Phoenix.Common.Results;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Types;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Services;

public class UserService : IDisposable
{
  protected AuthClient AuthClient { get; }
  protected ProfileClient ProfileClient { get; }
  protected IConnectionService ConnectionService { get; }
  protected IRenderingContext RenderingContext { get; }
  protected ApplicationState ApplicationState { get; }
  protected ILogger<UserService> Logger { get; }

  /// <summary>
  /// Reads and writes ApplicationState.User rather than a field, so every holder of that
  /// ApplicationState sees the same user.
  /// </summary>
  public UserDto? User
  {
    get { return ApplicationState.User; }
    private set { ApplicationState.User = value; }
  }

  // Events
  public event Action? OnUserChanged;
  public event Action? OnEmailVerified;
  public event Action? OnPhoneNumberVerified;
  public event Action? OnChangePassword;
  public event Action? OnChangeUsername;
  public event Action? OnChangePhoneNumber;
  public event Action? OnChangeBio;
  public event Action? OnProfilePhotoUpdate;
  public event Action? OnFilesUpload;
  public event UserUpdateDelegate? OnUpdate;

  public UserService(AuthClient authClient, ProfileClient profileClient,
    IConnectionService connectionService, IRenderingContext renderingContext, ApplicationState applicationState,
    ILogger<UserService> logger)
  {
    AuthClient = authClient;
    ProfileClient = profileClient;
    ConnectionService = connectionService;
    RenderingContext = renderingContext;
    ApplicationState = applicationState;
    Logger = logger;

    // Subscribes to its own event, so every sign-up, sign-in and sign-out also triggers a
    // reconnect.
    this.OnUserChanged += HandleUserChanged;
    // Each push from the hub is applied through HandleUserReceived.
    ConnectionService.On<UserUpdate>("OnUserReceived", (UserUpdate u) => HandleUserReceived(u));
  }

  public void Dispose()
  {
    this.OnUserChanged -= HandleUserChanged;
  }

  /// <summary>
  /// A failed fetch leaves User as it was and reports nothing. It does not raise OnUserChanged, so
  /// no reconnect follows.
  /// </summary>
  private async Task LoadAsync()
  {
    Result<UserDto> result = await AuthClient.GetInfoAsync();
    if (result.Exception != null)
      return;
    User = result.Value;
    ApplyTotalBan();
  }

  #region Public

  /// <summary>
  /// Returns null on any failure, so null covers both a user that is not found and a call that
  /// failed.
  /// </summary>
  public async Task<PublicUserDto?> FindUserAsync(string username)
  {
    Result<PublicUserDto> result = await ProfileClient.GetPublicUserProfileByUsernameAsync(username);
    return result.Exception == null ? result.Value : null;
  }

  public async Task<PublicUserDto?> FindUserAsync(long userId)
  {
    Result<PublicUserDto> result = await ProfileClient.GetPublicUserProfileByIdAsync(userId);
    return result.Exception == null ? result.Value : null;
  }

  public async Task<PostAuctionUserDto?> GetPostAuctionUserInfoByIdAsync(long userProfileId)
  {
    Result<PostAuctionUserDto> result = await ProfileClient.GetPostAuctionUserInfoByIdAsync(userProfileId);
    return result.Exception == null ? result.Value : null;
  }

  /// <summary>
  /// Success stores the returned user and raises OnUserChanged, which reconnects the hub.
  /// </summary>
  public async Task<Result> SignUpAsync(SignUpDto dto)
  {
    Result<UserDto> result = await AuthClient.SignUpAsync(dto);
    if (result.Exception != null)
      return result.Exception;
    User = result.Value;
    OnUserChanged?.Invoke();
    return Result.Empty;
  }

  public async Task<Result> SendVerificationEmailAsync(string email)
  {
    if (User == null)
      return new InvalidOperationException("Must be logged in to verify your email address.");
    // The email argument is not sent. OnEmailVerified is raised as soon as this request succeeds.
    Result result = await AuthClient.SendVerificationEmailAsync();
    if (result.Exception != null)
      return result.Exception;
    OnEmailVerified?.Invoke();
    return result;
  }

  public async Task<Result> SendVerificationPhoneAsync(PhoneNumber phone)
  {
    if (User == null)
      return new InvalidOperationException("Must be logged in to verify your phone number.");
    Result result = await AuthClient.SendPhoneVerificationAsync(phone);
    return result;
  }

  public async Task<Result> VerifyPhoneNumberAsync(PhoneNumberVerificationDto dto)
  {
    if (User == null)
      return new InvalidOperationException("Must be logged in to verify your phone number.");
    Result result = await AuthClient.VerifyPhoneNumberAsync(dto);
    if (result.Exception != null)
      return result.Exception;
    // Only the local flag is set after the server accepts the code, without fetching the user
    // again.
    User.IsPhoneNumberVerified = true;
    OnPhoneNumberVerified?.Invoke();
    return result;
  }

  public async Task<Result> SignInAsync(SignInDto dto)
  {
    Result<UserDto> result = await AuthClient.SignInAsync(dto);
    if (result.Exception != null)
      return result.Exception;
    User = result.Value;
    // Bans are folded before OnUserChanged, so handlers already see the combined flags.
    ApplyTotalBan();
    OnUserChanged?.Invoke();
    return Result.Empty;
  }

  public async Task<Result> SignOutAsync()
  {
    Result result = await AuthClient.SignOutAsync();
    if (result.Exception != null)
    {
      Console.WriteLine("Error logging out");
      return result.Exception;
    }

    // Cleared only when the server sign-out succeeds. On failure the user stays signed in locally.
    User = null;
    OnUserChanged?.Invoke();
    return result;
  }

  public async Task<Result> UpdateUserProfileAsync(UserDto userDto)
  {
    if (User == null)
      return new InvalidOperationException("Must be logged in to update your account information.");

    Result result = await ProfileClient.UpdateUserProfileAsync(userDto);
    if (result.Exception != null)
      return result.Exception;
    // The whole user is reloaded from the server instead of copying fields. If the reload fails,
    // the old values remain and the method still returns success.
    await LoadAsync();
    OnChangeUsername?.Invoke();
    return result;
  }

  public async Task<Result> ChangePhoneNumberAsync(UserDto dto)
  {
    if (User == null)
      return new InvalidOperationException("Must be logged in to change your phone number.");

    Result result = await ProfileClient.UpdateUserProfileAsync(dto);
    if (result.Exception != null)
      return result.Exception;
    // The new number starts out unverified, so the flag is reset locally to match.
    User.Phone = dto.Phone;
    User.IsPhoneNumberVerified = false;
    OnChangePhoneNumber?.Invoke();
    return result;
  }

  public async Task<Result> ChangePasswordAsync(ChangePasswordDto dto)
  {
    //If user is not logged in and attemps to change password return a exception
    if (User == null)
      return new InvalidOperationException("Must be logged in to change your password.");

    Result result = await AuthClient.ChangePasswordAsync(dto);
    if (result.Exception != null)
      return result.Exception;

    OnChangePassword?.Invoke();

    return result;
  }

  /// <summary>
  /// Needs no signed-in user, unlike ChangePasswordAsync.
  /// </summary>
  public async Task<Result> ResetPasswordAsync(ResetPasswordDto dto)
  {
    Result result = await AuthClient.ResetPasswordAsync(dto);
    if (result.Exception != null)
      return result.Exception;
    OnChangePassword?.Invoke();
    return result;
  }

  /// <summary>
  /// Returns true only when the code's ISO2 string, compared case-insensitively, matches none of
  /// the listed codes. A code that yields "de" gives false, and one that yields "us" gives true.
  /// </summary>
  public bool IsUserNonGDPR(CountryCode countryCode)
  {
    return new[] { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "IS", "LI", "NO", "GB" }
      .All(c => !c.Equals(CountryUtility.GetCountryISO2(countryCode), StringComparison.InvariantCultureIgnoreCase));
  }
  #endregion

  #region Handlers

  /// <summary>
  /// Only raises OnProfilePhotoUpdate. No request is made here.
  /// </summary>
  public async Task UpdateProfilePhotoAsync()
  {
    OnProfilePhotoUpdate?.Invoke();
  }

  public bool IsUserAddressValid()
  {
    if (User?.Address == null)
      return false;

    // A United States address also needs a state. With a blank StateName it is invalid even when
    // the other fields are filled.
    if (User.Address.CountryCode == CountryCode.UnitedStates && string.IsNullOrWhiteSpace(User.Address.StateName))
      return false;

    return !string.IsNullOrWhiteSpace(User.Address.Line1)
      && !string.IsNullOrWhiteSpace(User.Address.CityName)
      && User.Address.CountryCode != CountryCode.Unknown
      && !string.IsNullOrWhiteSpace(User.Address.PostalCode);
  }

  /// <summary>
  /// Requires a verified email, then any one of a valid card, HoldOptional or VIP, and then a valid
  /// address unless HoldOptional is set. A VIP with no address gives false, while a HoldOptional
  /// user with no address gives true.
  /// </summary>
  public bool IsVerifiedBidder()
  {
    if (User == null || !User.IsEmailAddressVerified)
      return false;

    if (!(User.HasValidCard || User.HoldOptional || User.IsVIP))
      return false;

    return IsUserAddressValid() || User.HoldOptional;
  }

  /// <summary>
  /// Only ORs the ban in, so a specific ban is never cleared here. HasBan true with HasCommentBan
  /// false sets HasCommentBan to true.
  /// </summary>
  private void ApplyTotalBan()
  {
    if (User == null)
      return;

    User.HasCommentBan = User.HasBan || User.HasCommentBan;
    User.HasBidBan = User.HasBan || User.HasBidBan;
  }
  #endregion

  #region Private 

  /// <summary>
  /// Pushes that arrive while signed out are dropped. The raw ban flags are copied first and folded
  /// afterwards, so the order of these assignments matters.
  /// </summary>
  private void HandleUserReceived(UserUpdate userUpdate)
  {
    if (User == null)
      return;

    User.IsEmailAddressVerified = userUpdate.IsEmailVerified;
    User.IsPhoneNumberVerified = userUpdate.IsPhoneVerified;
    User.HasCommentBan = userUpdate.HasCommentBan;
    User.HasBidBan = userUpdate.HasBiddingBan;
    User.HasBan = userUpdate.HasBan;
    User.IdvApprovalStatus = userUpdate.IDVApprovalStatus;
    User.IDVData = userUpdate.IDVData;
    User.Bio = userUpdate.Bio;
    ApplyTotalBan();
    OnUpdate?.Invoke();
  }

  // HandleUserChanged handles the OnUserChanged event.
  private void HandleUserChanged()
  {
    // Started without awaiting because the event is a synchronous Action.
    this.ConnectionService.ReconnectAsync().AndForget();
  }
  #endregion
}
