/*
 * Currency search request reusing FindRequest with no members of its own.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Contracts.Currencies.Requests;

public class FindCurrenciesRequest : FindRequest
{
}
