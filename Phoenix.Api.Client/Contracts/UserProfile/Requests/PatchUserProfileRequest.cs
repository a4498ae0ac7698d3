/*
 * Partial update for a user profile, where every property is nullable and starts as null. A caller
 * sets only the fields it means to send. Null cannot mark a field as cleared, because it already
 * means the field was left unset. Besides personal details, the request also carries admin-side
 * flags such as bans, verification, identity approval and VIP status.
 */
using Phoenix.Base.Contracts.Models.Change;
using Phoenix.Common.Types;
using Phoenix.Contracts.UserProfile.Responses;

namespace Phoenix.Contracts.UserProfile.Requests;

public class PatchUserProfileRequest
{
    public string? Username { get; set; } = null;

    public string? GivenName { get; set; } = null;

    public string? LastName { get; set; } = null;

    public string? Email { get; set; } = null;

    public PhoneNumber? Phone { get; set; } = null;

    public string? AvatarPath { get; set; } = null;

    public AddressChange? Address { get; set; } = null;

    public bool? IsSeller { get; set; } = null;

    public string? Bio { get; set; } = null;

    /// <summary>
    /// `default!` on a `string?` is still null, so Notes starts unset like its siblings. The
    /// properties with no initializer (IDVApprovalStatus, HoldOptional, VIP) are also null by
    /// default.
    /// </summary>
    public string? Notes { get; set; } = default!;

    public bool? HasAdminAccess { get; set; } = null;

    public bool? IsEmailVerified { get; set; } = null;

    public bool? IsPhoneVerified { get; set; } = null;

    public IdentityApprovalStatus? IDVApprovalStatus { get; set; }

    public bool? HasCommentBan { get; set; } = null;

    public bool? HasBiddingBan { get; set; } = null;
    
    public bool? HasBan { get; set; } = null;

    public bool? HoldOptional { get; set; }

    public bool? VIP { get; set; }
}
