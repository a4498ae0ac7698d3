/*
 * Names a paged response of PaymentResponse items as its own non-generic type.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Payment.Response;

public class PaymentPagedResponse : PagedResponse<PaymentResponse>;
