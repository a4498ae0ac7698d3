/*
 * Update request wrapping a CurrencyChange, the same shape used for creation.
 */
using Phoenix.Contracts.Currencies.Models.Change;

namespace Phoenix.Contracts.Currencies.Requests;

public class UpdateCurrencyRequest
{
    public CurrencyChange Currency { get; set; } = new();
}
