/*
 * Defines a vehicle feed record together with a status enum. ClassicFeed marks most members
 * required, so object initializers must set each one, while nullable extras such as colors,
 * engine, options, TMU and zip code may be left out.
 */
namespace Phoenix.Website.Shared.Dtos.Json
{
    /// <summary>
    /// Status values for the feed; ClassicFeed.Status is a plain string, so nothing in the code
    /// links the two.
    /// </summary>
    public enum ClassicFeedStatus
    {
        Preview,
        Live,
        Sold,
        SoldPrivately,
        Unsold,
        WithdrawnVisible,
        AvailableNow
    }

    public class ClassicFeed
    {
        required public string StockNumber { get; set; }
        required public string Vin { get; set; }

        required public int YearOfAuto { get; set; }

        required public string Make { get; set; }
        required public string Model { get; set; }

        required public decimal Odometer { get; set; }
        required public string OdometerType { get; set; }

        public bool? TMU { get; set; }

        public string? ExtColor { get; set; }
        public string? IntColor { get; set; }

        public string? Engine { get; set; }
        required public string Description { get; set; }
        public string? Options { get; set; }

        required public string Url { get; set; }
        required public string Country { get; set; }
        required public string City { get; set; }
        required public string State { get; set; }
        public string? ZipCode { get; set; }

        required public string MainImage { get; set; }
        required public string[] Images { get; set; }

        required public string Status { get; set; }

        required public string LotDate { get; set; } //YYYY-MM-DD

        /// <summary>
        /// Required yet nullable: an initializer must assign it, but null is an accepted value.
        /// </summary>
        required public decimal? Price { get; set; }
        required public string Currency { get; set; }
    }
}
