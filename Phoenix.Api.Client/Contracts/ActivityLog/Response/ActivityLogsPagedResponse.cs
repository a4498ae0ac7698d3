/*
 * Specializes PagedResponse with the empty ActivityLogResponse record and adds no members.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.ActivityLog.Response;

public class ActivityLogsPagedResponse : PagedResponse<ActivityLogResponse>
{
    
}
