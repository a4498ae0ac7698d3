/*
 * Single-currency result, a GetResponse of Currency with no extra members.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.Currencies.Models;

namespace Phoenix.Contracts.Currencies.Responses;

public class GetCurrencyResponse : GetResponse<Currency>
{
}
