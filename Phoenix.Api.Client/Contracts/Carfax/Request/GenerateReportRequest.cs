/*
 * Report request that names a listing by its long id and nothing else.
 */
namespace Phoenix.Contracts.Carfax.Request;

public class GenerateReportRequest
{
    public long ListingId { get; set; }
    
}
