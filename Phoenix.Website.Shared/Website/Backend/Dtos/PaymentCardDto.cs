/*
 * Describes a saved payment card; the expiry month is a nullable string while the year is an int.
 */
namespace Phoenix.Website.Backend.Dtos;

#nullable enable

public class PaymentCardDto
{
    public long Id { get; set; }

    public string Brand { get; set; } = "";

    public string LastFourDigits { get; set; } = "";

    public int ExpirationYear { get; set; }

    public string? ExpirationMonth { get; set; }

    public bool IsDefault { get; set; }

    public bool IsLastChargeFailed { get; set; }
}
