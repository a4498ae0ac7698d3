/*
 * Requests that the identity-verification approval status be set to one IDVApprovalStatus value.
 */
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Dtos.IdentityVerification
{
    public class SetIDVStatusRequestDto
    {
        public IDVApprovalStatus Status { get; set; }
    }
}
