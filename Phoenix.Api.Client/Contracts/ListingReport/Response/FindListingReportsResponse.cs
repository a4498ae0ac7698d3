/*
 * Finder and paged response types for ListingReportResponse items; neither adds members to its
 * base.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.Finder.Responses;

namespace Phoenix.Contracts.ListingReport.Response;

public class FindListingReportsResponse : FinderResponse<ListingReportResponse>;

public class ListingReportPagedResponse : PagedResponse<ListingReportResponse>;
