/*
 * Update record with nullable Time and TypeId; TypeId is int here, while the create record uses
 * long.
 */
using System.Net;

namespace Phoenix.Contracts.ActivityLog.Request;

public record UpdateActivityLogRequest(
   DateTime? Time,
    int? TypeId, 
    Dictionary<string,string> Arguments,
    IPAddress IPAddress
);
