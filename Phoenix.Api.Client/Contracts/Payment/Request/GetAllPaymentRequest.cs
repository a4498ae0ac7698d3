/*
 * Paged request for listing payments; all paging fields come from PagedRequest.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.Payment.Request;

public class GetAllPaymentRequest : PagedRequest;
