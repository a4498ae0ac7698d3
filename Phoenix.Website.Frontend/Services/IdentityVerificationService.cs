/*
 * Starts identity verification sessions for the signed-in user. It relays hub pushes of approval
 * status changes to OnIdentityStatusChange subscribers. It keeps no status of its own; status is
 * stored on UserService.User.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Hub;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Frontend.Services;

public class IdentityVerificationService
{
    public event IdentityStatusDelegate? OnIdentityStatusChange;

    protected IdentityVerificationClient IdentityVerificationClient { get; }
    protected IConnectionService ConnectionService { get; }
    protected UserService UserService { get; }
    protected ILogger<IdentityVerificationService> Logger { get; }

    public IdentityVerificationService(
        IdentityVerificationClient identityVerificationClient,
        IConnectionService connectionService,
        UserService userService,
        ILogger<IdentityVerificationService> logger)
    {
        IdentityVerificationClient = identityVerificationClient;
        ConnectionService = connectionService;
        UserService = userService;
        Logger = logger;

        ConnectionService.On<IDVApprovalStatus>("OnUserApprovalStatusChange",
            this.HandleUserApprovalStatusChange);
    }

    /// <summary>
    /// Throws when signed out. On an API failure it logs and returns an empty DTO rather than
    /// throwing. On success it resets the user's status to None before returning the session.
    /// </summary>
    public async Task<IdentityVerificationSessionDto> CreateSessionAsync()
    {
        if (UserService.User is null)
        {
            throw new InvalidOperationException("Must be logged in.");
        }

        var session = await IdentityVerificationClient.CreateSessionAsync();
        if (session.Exception is not null)
        {
            Logger.LogError("Failed to create identity verification session due to exception:\n{Exception}", session.Exception);
            return new IdentityVerificationSessionDto();
        }
        UserService.User.IdvApprovalStatus = IDVApprovalStatus.None;

        return session.Value;
    }

    /// <summary>
    /// Only sets the status on the local user object, with no server call. Nothing is awaited, so
    /// it completes synchronously.
    /// </summary>
    public async Task SetStatusAsync(IDVApprovalStatus status)
    {
        if (UserService.User is null)
        {
            throw new InvalidOperationException("Must be logged in.");
        }

        UserService.User.IdvApprovalStatus = status;
    }

    /// <summary>
    /// Only forwards the pushed status. It does not write it onto UserService.User; SetStatusAsync
    /// is the method that does.
    /// </summary>
    private void HandleUserApprovalStatusChange(IDVApprovalStatus newStatus)
    {
        OnIdentityStatusChange?.Invoke(newStatus);
    }
}
