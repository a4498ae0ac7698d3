/*
 * Read-side record of one logged action: which user profile acted, on which target entity and
 * entity type, when, with string arguments, property-level changes, and the caller's IP address
 * and device key.
 */
using System;
using System.Collections.Generic;
using Phoenix.Base.Contracts;

namespace Phoenix.Activity.Api.Contracts.Models;

public class ActivityEntry : Entity
{
    public long UserProfileId { get; set; }
    public long TargetEntityId { get; set; }
    
    public DateTime Time { get; set; }
    
    public string TypeName { get; set; } = "";
    public Dictionary<string, string> Arguments { get; set; } = [];
    
    public List<ChangeEntry> Changes { get; set; } = [];
    
    public string IPAddress { get; set; } = "";
    public string DeviceKey { get; set; } = "";

    public string TargetEntityTypeName { get; set; } = "";
}
