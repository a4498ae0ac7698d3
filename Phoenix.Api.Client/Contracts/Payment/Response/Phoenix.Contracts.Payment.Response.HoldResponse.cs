namespace Phoenix.Contracts.Payment.Response;

/// <summary>
/// Ответ после создания холдирования средств
/// </summary>
public class HoldResponse
{
    /// <summary>
    /// Секрет клиента для подтверждения платежа
    /// </summary>
    public string? ClientSecret { get; set; }

    /// <summary>
    /// Идентификатор транзакции
    /// </summary>
    public string? TransactionId { get; set; }
}
