/*
 * Paged result of currencies, adding nothing to PagedResponse of Currency.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.Currencies.Models;

namespace Phoenix.Contracts.Currencies.Responses;

public class FindCurrenciesResponse : PagedResponse<Currency>
{
}
