// Stand-in backend: the IdentityVerification call of the ID step (a Yoti session, whose URL the site shows in its iframe),
// and, standing in for Yoti's own server, what the Yoti stand-in's page sends. The person's pages are told of each change
// of their status (OnUserApprovalStatusChange, OnUserReceived): submitted at once, approved or rejected after the review.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Hubs;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class IdentityVerificationController(BackendStore store) : ApiController(store)
{
    [HttpPost]
    public Result<IdentityVerificationSessionDto> CreateSession() =>
        CurrentUser is { } user ? Store.CreateIdentitySession(user) : new UserNotSignedInException();
}

[Route("third-party/yoti")]
public class YotiStandInController(BackendStore store, IHubContext<WebsiteHub> hub) : ControllerBase
{
    /// <summary>How long Yoti's review of a submitted document takes here.</summary>
    public static TimeSpan ReviewTime { get; set; } = TimeSpan.FromSeconds(3);

    [HttpPost("sessions/{sessionId}/documents")]
    public async Task<IActionResult> SubmitDocument(string sessionId, string sessionToken, [FromBody] IdentityDocument document)
    {
        var submitted = store.SubmitIdentityDocument(sessionId, sessionToken, document);
        if (submitted.Value is not { } user)
            return NotFound();
        await TellAsync(user);
        _ = Task.Delay(ReviewTime).ContinueWith(_ => TellAsync(store.ReviewIdentityDocument(sessionId, DateOnly.FromDateTime(DateTime.UtcNow))));
        return Ok();
    }

    private async Task TellAsync(UserRecord user)
    {
        await hub.Clients.User(user.User.Id.ToString()).SendAsync("OnUserApprovalStatusChange", user.User.IdvApprovalStatus);
        await AuthController.SendUserUpdateAsync(hub, user.User);
    }
}
