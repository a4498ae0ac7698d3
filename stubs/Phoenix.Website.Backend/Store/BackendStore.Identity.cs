// Stand-in backend: identity verification (Yoti behind the platform). A session is opened for a person; the Yoti stand-in's
// page (wwwroot/third-party/yoti.html) sends the document the person shows; the person is then "submitted" until the
// review, which rejects an expired document and approves any other.
using System.Text.Json;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public Dictionary<string, IdentitySession> IdentitySessions { get; } = new();

    public IdentityVerificationSessionDto CreateIdentitySession(UserRecord user)
    {
        var session = new IdentitySession(Guid.NewGuid().ToString(), NewToken(), user.User.Id);
        lock (Sync)
            IdentitySessions[session.Id] = session;
        return new IdentityVerificationSessionDto
        {
            SessionId = session.Id, Url = $"/third-party/yoti.html?sessionID={session.Id}&sessionToken={session.Token}",
        };
    }

    /// <summary>The document shown in an open session (once); its person is submitted for review.</summary>
    public Result<UserRecord> SubmitIdentityDocument(string sessionId, string token, IdentityDocument document)
    {
        lock (Sync)
        {
            if (!IdentitySessions.TryGetValue(sessionId, out var session) || session.Token != token || session.Document is not null ||
                FindUser(session.UserId) is not { } user)
                return new InvalidTokenException();
            session.Document = document;
            user.User.IdvApprovalStatus = IDVApprovalStatus.Submitted;
            user.User.IDVData = "";
            return user;
        }
    }

    /// <summary>The review of a session's document: an expired one is rejected (the reason in IDVData), any other approved.</summary>
    public UserRecord ReviewIdentityDocument(string sessionId, DateOnly today)
    {
        lock (Sync)
        {
            var session = IdentitySessions[sessionId];
            var user = FindUser(session.UserId)!;
            var expired = session.Document!.ExpiryDate < today;
            user.User.IdvApprovalStatus = expired ? IDVApprovalStatus.Rejected : IDVApprovalStatus.Approved;
            user.User.IDVData = expired ? JsonSerializer.Serialize(new { Reason = "DOCUMENT_EXPIRED" }) : "";
            return user;
        }
    }
}

public record IdentitySession(string Id, string Token, long UserId)
{
    public IdentityDocument? Document { get; set; }
}

/// <summary>What the Yoti stand-in's page sends of the document the person shows.</summary>
public record IdentityDocument(string DocumentType, DateOnly ExpiryDate);
