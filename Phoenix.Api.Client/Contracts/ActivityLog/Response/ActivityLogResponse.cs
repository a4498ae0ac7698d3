/*
 * Declares an empty record that serves as the item type of the activity log paged response.
 */
namespace Phoenix.Contracts.ActivityLog.Response;

public record ActivityLogResponse
{
 
}
