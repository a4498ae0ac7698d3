/*
 * Request contracts for comment votes: creation names the voter profile, comment and Thumb value,
 * listing adds nothing to PagedRequest, and an update carries only the new Thumb value.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.CommentVote.Request;

public record CreateCommentVoteRequest(long VoterUserProfileId, long CommentId, Phoenix.Base.Contracts.Enums.Thumb Value);

public class GetAllCommentVoteRequest : PagedRequest
{
}

public record UpdateCommentVoteRequest(Phoenix.Base.Contracts.Enums.Thumb Value);
