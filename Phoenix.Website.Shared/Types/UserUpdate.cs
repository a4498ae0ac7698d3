/*
 * Carries a user's verification, seller, access and ban flags plus name, bio and
 * identity-verification fields; booleans default to false and strings to empty rather than null.
 */
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Types;

#nullable enable

public class UserUpdate
{
    public bool IsEmailVerified { get; set; }
    public bool IsPhoneVerified { get; set; }
    public bool IsSeller { get; set; }
    public bool HasOmgAccess { get; set; }
    public bool HasCommentBan { get; set; }
    public bool HasBiddingBan { get; set; }
    public bool HasBan { get; set; }

    public string GivenName { get; set; } = "";
    public string MiddleName { get; set; } = "";
    public string LastName { get; set; } = "";
    public string Bio { get; set; } = "";
    public IDVApprovalStatus IDVApprovalStatus { get; set; }
    public string IDVData { get; set; } = "";
}
