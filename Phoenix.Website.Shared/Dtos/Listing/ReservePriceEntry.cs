/*
 * Records one reserve price value together with a timestamp.
 */
using System.Text.Json.Serialization;

namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ReservePriceEntry
    {
        public decimal ReservePrice { get; set; }
        public DateTime Time { get; set; }
    }
}
