/*
 * Paging request for reviews that adds nothing to the inherited PagedRequest members.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.Review.Request;

public class GetAllReviewsRequest : PagedRequest;
