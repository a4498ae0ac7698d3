/*
 * Record with no members, so any two instances compare equal.
 */
namespace Phoenix.Contracts.Carfax.Response;

public record GenerateReportResponse
{
    
}
