/*
 * Paged request for listing reports that adds nothing beyond the members of PagedRequest.
 */
namespace Phoenix.Contracts.ListingReport.Request;

using Phoenix.Contracts.Base;

public class GetAllListingReportsRequest : PagedRequest { }
