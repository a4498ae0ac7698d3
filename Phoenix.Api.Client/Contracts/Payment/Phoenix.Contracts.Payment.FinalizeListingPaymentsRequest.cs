namespace Phoenix.Contracts.Payment;

/// <summary>
/// Запрос для финализации платежей по завершённому листингу
/// </summary>
public class FinalizeListingPaymentsRequest
{
    /// <summary>
    /// ID листинга аукциона
    /// </summary>
    public long ListingId { get; set; }

    /// <summary>
    /// ID победителя аукциона
    /// </summary>
    public long WinnerId { get; set; }

    /// <summary>
    /// Сумма ставки победителя
    /// </summary>
    public decimal WinnerBidValue { get; set; }
}
