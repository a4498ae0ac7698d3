/*
 * One property-level change within an activity: the operation, the property path, and the old and
 * new values as strings.
 */
using Phoenix.Activity.Api.Contracts.Enums;

namespace Phoenix.Activity.Api.Contracts.Models;

public class ChangeEntry
{
    public ChangeOperation Operation { get; set; }
    
    public string PropertyPath { get; set; } = "";
    
    public string OldValue { get; set; } = "";
    public string NewValue { get; set; } = "";
}
