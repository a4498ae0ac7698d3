/*
 * Reserve state of a listing: not met, met, or no reserve.
 */
namespace Phoenix.Common.Enums
{
    public enum ReserveStatus
    {
        ReserveNotMet,
        ReserveMet,
        NoReserve,
    }
}
