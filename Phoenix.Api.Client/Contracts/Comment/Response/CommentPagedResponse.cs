/*
 * Paged list of comment responses, built on the base contracts' generic PagedResponse.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Comment.Response;

public class CommentPagedResponse : PagedResponse<CommentResponse>;
