/*
 * Paged response whose items are review responses, adding no members.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Review.Responses;

public class ReviewPagedResponse : PagedResponse<ReviewResponse>
{
}
