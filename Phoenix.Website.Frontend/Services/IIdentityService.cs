/*
 * Declares IdentityStatusDelegate, a void delegate that passes one IDVApprovalStatus value to its
 * handlers.
 */
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Frontend.Services
{
    public delegate void IdentityStatusDelegate(IDVApprovalStatus status);
}
