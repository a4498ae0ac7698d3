/*
 * Identity review states with implicit values from None at 0 up to Submitted at 4.
 */
namespace Phoenix.Contracts.UserProfile.Responses;

public enum IdentityApprovalStatus
{
    None,
    Approved,
    PartiallyApproved,
    Rejected,
    Submitted
}
