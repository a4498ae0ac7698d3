/*
 * Positional record describing a new activity log entry; of its value fields, only TypeId is
 * nullable.
 */
using System.Net;

namespace Phoenix.Contracts.ActivityLog.Request;

public record CreateActivityLogRequest(
    long UserProfileId,
    DateTime Time,
    long? TypeId, 
    Dictionary<string,string> Arguments,
    IPAddress IPAddress
    );
