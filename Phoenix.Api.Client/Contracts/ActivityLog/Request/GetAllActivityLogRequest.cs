/*
 * Inherits PagedRequest unchanged, so it pages from offset 0 with limit 10 by default.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.ActivityLog.Request;

public class GetAllActivityLogRequest : PagedRequest
{
}
