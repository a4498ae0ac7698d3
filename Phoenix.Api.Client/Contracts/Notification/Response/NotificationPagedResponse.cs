/*
 * Names a concrete paged response whose items are NotificationResponse records.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Notification.Response;

public class NotificationPagedResponse : PagedResponse<NotificationResponse>
{
}
