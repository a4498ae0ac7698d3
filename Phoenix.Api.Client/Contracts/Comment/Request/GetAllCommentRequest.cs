/*
 * Paged request for all comments, adding nothing to the PagedRequest base.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.Comment.Request;

public class GetAllCommentRequest : PagedRequest;
