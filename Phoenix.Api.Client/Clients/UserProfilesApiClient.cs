/*
 * Typed calls for the user profile routes under api/user-profiles: lookups, search, registration,
 * password and email flows, reCAPTCHA checks, profile patches and deletion. Each method builds a
 * relative route and hands it, with a query object or a body, to the GET, POST, PATCH or DELETE
 * helper of BaseClient, returning that helper's ErrorOr result unchanged. Several methods share
 * api/user-profiles/{id} and differ only in their HTTP verb.
 */
using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.UserProfile.Requests;
using Phoenix.Contracts.UserProfile.Responses;
using Phoenix.UserProfiles.Api.Contracts.Deprecated.Requests;
using Phoenix.UserProfiles.Api.Contracts.Request;
using Phoenix.UserProfiles.Api.Contracts.Responses;

namespace Phoenix.Api.Client.Clients;

public class UserProfilesApiClient : BaseClient
{
    public UserProfilesApiClient(HttpClient httpClient, ILogger<UserProfilesApiClient> logger, ICorrelationIdProvider correlationIdProvider) : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<GetUserProfileResponse>> GetUserProfileAsync(long id)
    {
        var route = $"api/user-profiles/{id}";

        return await GetAsync<GetUserProfileResponse>(route, null);
    }

    public async Task<ErrorOr<GetAllUserMentionSuggestionsResponse>> GetAllUserMentionSuggestionsAsync(string mentionSearchTerm, int limit)
    {
        var route = $"api/user-profiles/suggestions";

        // The search term and limit go together as one anonymous object; unlike the paging calls,
        // limit here is a required int.
        return await GetAsync<GetAllUserMentionSuggestionsResponse>(route, new { mentionSearchTerm, limit });
    }

    public async Task<ErrorOr<IEnumerable<UserProfileResponse>>> GetAllUserProfilesAsync(int? offset, int? limit)
    {
        var route = $"api/user-profiles";

        // The result type is a plain IEnumerable with no paged wrapper, unlike the payments and
        // reviews list calls.
        return await GetAsync<IEnumerable<UserProfileResponse>>(route, new { offset, limit });
    }

    public async Task<ErrorOr<GetUserStatisticsResponse>> GetUserStatisticsAsync()
    {
        var route = $"api/user-profiles/statistics";

        return await GetAsync<GetUserStatisticsResponse>(route, null);
    }

    public async Task<ErrorOr<FindUserProfileResponse>> FindUserProfilesAsync(FindUserProfilesRequest requestDto)
    {
        var route = $"api/user-profiles/find";

        return await PostAsync<FindUserProfileResponse>(route, requestDto);
    }

    public async Task<ErrorOr<object>> ForgotPasswordAsync(ForgotPasswordRequest requestDto)
    {
        var route = $"api/user-profiles/forgot-password";

        return await PostAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<UserProfileResponse>> RegisterUserProfileAsync(RegisterUserProfileRequest requestDto)
    {
        var route = $"api/user-profiles";
        
        return await PostAsync<UserProfileResponse>(route, requestDto);
    }

    public async Task<ErrorOr<GetBasicUserProfilesResponse>> GetBasicUserProfilesAsync(GetUserProfilesRequest requestDto)
    {
        var route = $"api/user-profiles/basic";

        // Basic profiles are fetched by POST, with the GetUserProfilesRequest carried as the body.
        return await PostAsync<GetBasicUserProfilesResponse>(route, requestDto);
    }

    public async Task<ErrorOr<object>> SendEmailVerificationAsync(SendEmailVerificationRequest requestDto)
    {
        var route = $"api/user-profiles/email";

        return await PostAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<object>> ValidateReCaptchaAsync(ValidateReCaptchaRequest requestDto)
    {
        var route = $"api/user-profiles/validate-recaptcha";

        return await PostAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<object>> DeleteUserProfileAsync(long id)
    {
        var route = $"api/user-profiles/{id}";

        return await DeleteAsync<object>(route);
    }

    public async Task<ErrorOr<object>> PatchUserProfileAsync(long id, PatchUserProfileRequest requestDto)
    {
        var route = $"api/user-profiles/{id}";

        // Same route as GetUserProfileAsync and DeleteUserProfileAsync; PATCH with a body is what
        // selects the partial update.
        return await PatchAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<object>> ResetPasswordAsync(ResetPasswordUserProfileRequest requestDto)
    {
        var route = $"api/user-profiles/reset-password";

        return await PatchAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<object>> UpdateIdentityVerificationAsync(long id, PatchUserProfileRequest requestDto)
    {
        var route = $"api/user-profiles/{id}/identity-verification";

        // Reuses PatchUserProfileRequest as the body, but sends it to the identity-verification
        // sub-route of the profile.
        return await PatchAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<object>> VerifyEmailAsync(string token)
    {
        // Uri.EscapeDataString percent-encodes the token so reserved characters cannot break the
        // query string; for example "a+b/c" becomes "a%2Bb%2Fc". A null token makes it throw
        // ArgumentNullException before any request is sent.
        var route = $"api/user-profiles/email/validation?token={Uri.EscapeDataString(token)}";

        return await PatchAsync<object>(route, null);
    }
}
