/*
 * Identity-check approval states; None is 0 and therefore the default value.
 */
namespace Phoenix.Website.Shared.Enums
{
    public enum IDVApprovalStatus
    {
        None,
        Approved,
        PartiallyApproved,
        Rejected,
        Submitted
    }
}
