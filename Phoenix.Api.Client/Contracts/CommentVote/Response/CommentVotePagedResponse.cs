/*
 * Response contracts for comment votes: each vote gives its id, voter profile, comment, Thumb
 * value and time, and CommentVotePagedResponse is a PagedResponse of these votes with no added
 * members.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.CommentVote.Response;

namespace Phoenix.Contracts.CommentVote.Response
{
    public class CommentVotePagedResponse : PagedResponse<CommentVoteResponse>
    {

    }

    public record CommentVoteResponse(
        long Id,
        long VoterUserProfileId,
        long CommentId,
        Phoenix.Base.Contracts.Enums.Thumb Value,
        DateTime Time);
}
