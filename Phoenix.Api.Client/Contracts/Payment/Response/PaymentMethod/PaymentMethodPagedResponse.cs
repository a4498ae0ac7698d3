/*
 * Paged list of payment method responses; paging fields come from PagedResponse.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Payment.Response.PaymentMethod;

public class PaymentMethodPagedResponse : PagedResponse<PaymentMethodResponse>;
