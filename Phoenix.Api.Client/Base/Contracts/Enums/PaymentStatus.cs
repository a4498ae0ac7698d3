/*
 * Payment states with fixed numbers 0 to 6; Pending is 0 and so is the default.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum PaymentStatus
{
    Pending = 0,
    Complete = 1,
    Cancelled = 2,
    Failed = 3,
    TimedOut = 4,
    Refunded = 5,
    Authorized = 6
}
