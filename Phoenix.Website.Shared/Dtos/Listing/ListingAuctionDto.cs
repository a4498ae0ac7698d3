/*
 * Holds a listing's auction state: status, sale price, reserve flag and status, currency, four
 * schedule times and the bid bands. ActualEndTime and OriginalEndTime are separate fields, so the
 * two can differ.
 */
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.Bidding;

namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingAuctionDto
    {
        public ListingAuctionStatus Status { get; set; }
        public decimal SalePrice { get; set; }
        public bool HasReservePrice { get; set; }
        public ReserveStatus ReserveStatus { get; set; }
        public CurrencyCode CurrencyCode { get; set; }

        public DateTime PreviewTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime ActualEndTime { get; set; }
        public DateTime OriginalEndTime { get; set; }

        /// <summary>
        /// Starts empty; each BidBandDto pairs a threshold with a minimum increment.
        /// </summary>
        public List<BidBandDto> BidBands { get; set; } = new List<BidBandDto>();
    }
}
