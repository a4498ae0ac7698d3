/*
 * Request for listing notifications; it adds nothing to the paging members inherited from
 * PagedRequest.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.Notification.Request;

public class GetAllNotificationRequest : PagedRequest
{
}
