/*
 * User profile entity with account identity, contact and verification flags, bans,
 * identity-verification data and business fields. Avatar is its only nullable member, while Phone
 * and Address start as new objects.
 */
using Phoenix.Base.Contracts;
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Types;
using Phoenix.Contracts.UserProfile.Responses;

namespace Phoenix.UserProfiles.Api.Contracts.Models;

public class UserProfile : TimedEntity
{
    public Guid UserGuid { get; set; } // Unique User Id
    public string Username { get; set; } = "";
    public string Email { get; set; } = "";
    public bool IsEmailVerified { get; set; }
    public PhoneNumber Phone { get; set; } = new();
    public bool IsPhoneVerified { get; set; }
    public FileReference? Avatar { get; set; }
    public bool HasAdminAccess { get; set; }
    public string GivenName { get; set; } = "";
    public string LastName { get; set; } = "";
    public string Bio { get; set; } = "";
    public Address Address { get; set; } = new();
    public DateTime LastActivityTime { get; set; }

    public bool HasCommentBan { get; set; }
    public bool HasBiddingBan { get; set; }
    public bool HasBan { get; set; } // Does this "current" profile have ban.

    public Guid ExternalId { get; set; }

    /// <summary>
    /// Free-form string pairs, starting as an empty dictionary.
    /// </summary>
    public Dictionary<string, string> CampaignInfo { get; set; } = new();

    /// <summary>
    /// Session ids and data for identity verification are held as raw strings; only the approval
    /// status is a typed enum.
    /// </summary>
    public string YotiSessionId { get; set; } = "";
    public string IDVData { get; set; } = "";
    public string IDVFields { get; set; } = "";
    public string IDVSessionId { get; set; } = "";
    public IdentityApprovalStatus IDVApprovalStatus { get; set; }


    /// <summary>
    /// Business and staff fields; HoldOptional and VIP default to false.
    /// </summary>
    public string CompanyName { get; set; } = "";
    public string PointOfContact { get; set; } = "";
    public string Notes { get; set; } = "";
    public bool HoldOptional { get; set; }
    public bool VIP { get; set; }
}
