/*
 * Wraps the account endpoints under the api/v1/Auth route prefix. Each method names one action and
 * hands it, with its argument if any, to the GetAsync or PostAsync helper of BaseClient, returning
 * that Result unchanged. Availability checks and info lookups go through GET, with their values in
 * an anonymous object. Sign-up, sign-in, verification and password changes send their DTO or value
 * through POST. The class keeps no state beyond what the base constructor receives.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Backend.Dtos;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Clients;

public class AuthClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Auth")
{
    public Task<Result<bool>> IsUsernameAvailableAsync(string username) => GetAsync<bool>("IsUsernameAvailable", new { username = username });

    public Task<Result<bool>> IsEmailAvailableAsync(string email) => GetAsync<bool>("IsEmailAvailable", new { email = email });
    
    public Task<Result<UserDto>> GetInfoAsync() => GetAsync<UserDto>("GetInfo");

    public Task<Result<UserDto>> SignUpAsync(SignUpDto dto) => PostAsync<UserDto>("SignUp", dto);
    
    public Task<Result<DateTime>> GetLastSentEmailDateAsync() => GetAsync<DateTime>("GetLastSentEmailDate");

    public Task<Result<UserDto>> SignInAsync(SignInDto dto) => PostAsync<UserDto>("SignIn", dto);

    public Task<Result> SignOutAsync() => PostAsync("SignOut");

    public Task<Result> SendVerificationEmailAsync() => PostAsync("SendVerificationEmail");

    /// <summary>
    /// The raw token string is posted as the body itself, not wrapped in a DTO.
    /// </summary>
    public Task<Result> ValidateEmailAsync(string token) => PostAsync("ValidateEmail", token);

    public Task<Result> SendPhoneVerificationAsync(PhoneNumber phone) => PostAsync("SendPhoneVerification", phone);

    public Task<Result> VerifyPhoneNumberAsync(PhoneNumberVerificationDto dto) => PostAsync("VerifyPhoneNumber", dto);
    
    public Task<Result> ForgotPasswordAsync(ForgotPasswordDto dto) => PostAsync("ForgotPassword", dto);
    
    public Task<Result> ResetPasswordAsync(ResetPasswordDto dto) => PostAsync("ResetPassword", dto);
    
    public Task<Result> ChangePasswordAsync(ChangePasswordDto dto) => PostAsync("ChangePassword", dto);
}
