/*
 * Reads, creates, finds and deletes block entries, and checks whether an email or username is
 * allowed, with each method mapped to one route through BaseClient.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.UserProfiles.Api.Contracts.Request;
using Phoenix.UserProfiles.Api.Contracts.Responses;
using System.Net.Http;

public class BlockEntriesApiClient : BaseClient
{
    public BlockEntriesApiClient(HttpClient httpClient, ILogger<BlockEntriesApiClient> logger, ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<GetBlockEntryResponse>> GetBlockEntryAsync(long id)
    {
        return await GetAsync<GetBlockEntryResponse>($"api/block-entries/{id}");
    }

    public async Task<ErrorOr<GetBlockEntryResponse>> CreateBlockEntryAsync(CreateBlockEntryRequest requestDto)
    {
        return await this.PostAsync<GetBlockEntryResponse>($"api/block-entries", requestDto);
    }

    public async Task<ErrorOr<FindBlockEntriesResponse>> FindBlockEntriesAsync(FindBlockEntriesRequest requestDto)
    {
        return await this.PostAsync<FindBlockEntriesResponse>($"api/block-entries/find", requestDto);
    }

    public async Task<ErrorOr<bool>> IsEmailAllowedAsync(string email)
    {
        return await this.PostAsync<bool>($"api/block-entries/is-email-allowed?email=" + Uri.EscapeDataString(email ?? string.Empty));
    }

    public async Task<ErrorOr<bool>> IsUsernameAllowedAsync(string username)
    {
        // Works like IsEmailAllowedAsync, with the value sent as the username parameter.
        return await this.PostAsync<bool>($"api/block-entries/is-username-allowed?username=" + Uri.EscapeDataString(username ?? string.Empty));
    }

    public async Task<ErrorOr<object>> DeleteBlockEntryAsync(long id)
    {
        return await this.DeleteAsync<object>($"api/block-entries/{id}");
    }
}
