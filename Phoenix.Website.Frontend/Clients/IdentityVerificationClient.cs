/*
 * Starts and updates identity checks through api/v1/IdentityVerification. CreateSession posts with
 * no body and gets a session DTO back, and SetStatus posts a status request.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.IdentityVerification;

namespace Phoenix.Website.Frontend.Clients;

public class IdentityVerificationClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/IdentityVerification")
{
    public Task<Result<IdentityVerificationSessionDto>> CreateSessionAsync() => PostAsync<IdentityVerificationSessionDto>("CreateSession");

    public Task<Result> SetStatusAsync(SetIDVStatusRequestDto request) => PostAsync("SetStatus", request);
}
