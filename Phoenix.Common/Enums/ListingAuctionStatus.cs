/*
 * Eight distinct auction states, from Pending (0) to Archived (7). Every other name aliases one of
 * them, so Active equals Pending and a switch cannot separate aliases.
 */
namespace Phoenix.Common.Enums
{
    public enum ListingAuctionStatus
    {
        Pending,
        Ended,
        Sold,
        SoldPrivately,
        Unsold,
        Withdrawn,
        AvailableNow,
        Archived,

        // the other names the callers use for the same states
        Scheduled = Pending, Active = Pending, Ongoing = Pending, Live = Pending, InProgress = Pending, Finishing = Pending,
        Finalizing = Ended, Started = Ended, Closed = Ended,
        Done = Sold, Finished = Unsold, Cancelled = Withdrawn,
        Available = AvailableNow, ForSale = AvailableNow, Inquire = AvailableNow, NoReserve = AvailableNow,
    }
}
