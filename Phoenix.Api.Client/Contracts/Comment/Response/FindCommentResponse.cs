/*
 * Paged search result whose items are Comment models, not CommentResponse records.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.Comment.Models;

namespace Phoenix.Contracts.Comment.Response;

public class FindCommentResponse : PagedResponse<Comment.Models.Comment>;
