// Stand-in backend: the Auth calls of the site. The session is a cookie naming the signed-in person. E-mails and text
// messages are not sent: the link or code is written to the log.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Backend.Hubs;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Backend.Controllers;

public class AuthController(BackendStore store, ILogger<AuthController> logger, IHubContext<WebsiteHub> hub) : ApiController(store)
{
    [HttpGet]
    public Result<UserDto> GetInfo() => CurrentUser is { } user ? user.User : new UserNotSignedInException();

    [HttpGet]
    public Result<bool> IsEmailAvailable(string email)
    {
        lock (Store.Sync)
            return !Store.IsEmailTaken(email);
    }

    [HttpGet]
    public Result<bool> IsUsernameAvailable(string username)
    {
        lock (Store.Sync)
            return !Store.IsUsernameTaken(username);
    }

    [HttpPost]
    public async Task<Result<UserDto>> SignUp([FromBody] SignUpDto dto)
    {
        // the reCAPTCHA token must be one the reCAPTCHA stand-in issued for this site's key (the v2 key after a fallback)
        var siteKey = dto.UseReCaptchaFallback ? ReCaptchaController.SiteKeyV2 : ReCaptchaController.SiteKeyV3;
        UserRecord user;
        lock (Store.Sync)
        {
            if (!Store.UseReCaptchaToken(dto.ReCaptchaToken ?? "", siteKey))
                return new ReCaptchaException();
            if (Store.IsEmailTaken(dto.Email))
                return new EmailNotAvailableException();
            if (Store.IsUsernameTaken(dto.Username))
                return new UsernameNotAvailableException();
            user = Store.AddUser(dto);
        }
        await StartSessionAsync(HttpContext, user);
        return user.User;
    }

    [HttpPost]
    public async Task<Result<UserDto>> SignIn([FromBody] SignInDto dto)
    {
        var user = Store.FindUser(dto.Email);
        if (user is null || user.Password != dto.Password)
            return new WrongEmailOrPasswordException();
        await StartSessionAsync(HttpContext, user);
        return user.User;
    }

    [HttpPost]
    public async Task<Result> SignOut()
    {
        await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        return Result.Empty;
    }

    [HttpGet]
    public Result<DateTime> GetLastSentEmailDate()
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        lock (Store.Sync)
            return Store.LastVerificationEmail(user);
    }

    [HttpPost]
    public Result SendVerificationEmail()
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        string token;
        lock (Store.Sync)
            token = Store.IssueEmailToken(user);
        logger.LogInformation("E-mail to {Email}: verify your e-mail address: {Link}", user.User.Email, Link($"/email-verification?token={token}"));
        return Result.Empty;
    }

    [HttpPost]
    public async Task<Result> ValidateEmail([FromBody] string token)
    {
        UserRecord? user;
        lock (Store.Sync)
        {
            user = Store.UseEmailToken(token);
            if (user is not null)
                user.User.IsEmailAddressVerified = true;
        }
        if (user is null)
            return new InvalidTokenException();
        await SendUserUpdateAsync(hub, user.User);
        return Result.Empty;
    }

    [HttpPost]
    public Result SendPhoneVerification([FromBody] PhoneNumber phone)
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        string code;
        lock (Store.Sync)
            code = Store.IssuePhoneCode(user);
        logger.LogInformation("Text message to {Phone}: your verification code is {Code}", phone.ToString(), code);
        return Result.Empty;
    }

    [HttpPost]
    public async Task<Result> VerifyPhoneNumber([FromBody] PhoneNumberVerificationDto dto)
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        lock (Store.Sync)
        {
            if (!Store.UsePhoneCode(user, dto.Code))
                return new InvalidPhoneVerificationCodeException();
            user.User.IsPhoneNumberVerified = true;
        }
        await SendUserUpdateAsync(hub, user.User);
        return Result.Empty;
    }

    [HttpPost]
    public Result ForgotPassword([FromBody] ForgotPasswordDto dto)
    {
        string token;
        UserRecord? user;
        lock (Store.Sync)
        {
            user = Store.Users.FirstOrDefault(u => string.Equals(u.User.Email, dto.Email?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (user is null)
                return new EmailNotFoundException();
            token = Store.IssuePasswordResetToken(user);
        }
        logger.LogInformation("E-mail to {Email}: reset your password: {Link}", user.User.Email, Link($"/?reset-password-token={token}"));
        return Result.Empty;
    }

    [HttpPost]
    public Result ResetPassword([FromBody] ResetPasswordDto dto)
    {
        lock (Store.Sync)
        {
            if (Store.UsePasswordResetToken(dto.ResetPasswordToken ?? "") is not { } user)
                return new InvalidTokenException();
            user.Password = dto.NewPassword ?? "";
        }
        return Result.Empty;
    }

    [HttpPost]
    public Result ChangePassword([FromBody] ChangePasswordDto dto)
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        lock (Store.Sync)
        {
            if (user.Password != dto.CurrentPassword)
                return new WrongPasswordException();
            user.Password = dto.NewPassword;
        }
        return Result.Empty;
    }

    private string Link(string pathAndQuery) => $"{Request.Scheme}://{Request.Host}{pathAndQuery}";

    /// <summary>Starts the cookie session of a person; "sid" names the session (the BFF's logout URL carries it).</summary>
    internal static Task StartSessionAsync(HttpContext http, UserRecord user) => http.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme,
        new ClaimsPrincipal(new ClaimsIdentity(new[]
        {
            new Claim(ClaimTypes.NameIdentifier, user.User.Id.ToString()),
            new Claim("sid", Guid.NewGuid().ToString("N")),
        }, CookieAuthenticationDefaults.AuthenticationScheme)));

    /// <summary>Tells the person's open pages (OnUserReceived) what changed in their account.</summary>
    internal static Task SendUserUpdateAsync(IHubContext<WebsiteHub> hub, UserDto user) =>
        hub.Clients.User(user.Id.ToString()).SendAsync("OnUserReceived", new UserUpdate
        {
            IsEmailVerified = user.IsEmailAddressVerified,
            IsPhoneVerified = user.IsPhoneNumberVerified,
            IsSeller = user.IsSeller,
            HasCommentBan = user.HasCommentBan,
            HasBiddingBan = user.HasBidBan,
            HasBan = user.HasBan,
            GivenName = user.GivenNames ?? "",
            LastName = user.LastName ?? "",
            Bio = user.Bio ?? "",
            IDVApprovalStatus = user.IdvApprovalStatus,
            IDVData = user.IDVData ?? "",
        });
}
