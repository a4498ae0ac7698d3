/*
 * Holds a full account view of a user: identity and contact fields, verification, card and
 * ID-verification status, ban flags and role flags. Email and IdPhotos start non-null and empty,
 * while most profile fields are nullable and start null.
 */
using System;
using System.Collections.Generic;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.Address;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Data;

public class UserDto
{
    public long Id { get; set; }
    public string Email { get; set; } = "";
    public string? ProfilePhoto { get; set; }
    public string? GivenNames { get; set; }
    public string? LastName { get; set; }
    public string? Username { get; set; }
    public List<string> IdPhotos { get; set; } = new();
    public PhoneNumber? Phone { get; set; }
    public string? Bio { get; set; }
    public DateOnly JoinedDate { get; set; }
    public AddressDto? Address { get; set; }
    public bool IsEmailAddressVerified { get; set; }
    public bool IsPhoneNumberVerified { get; set; }
    public bool HasValidCard { get; set; }
    public IDVApprovalStatus IdvApprovalStatus { get; set; }
    public bool HasBan { get; set; }
    public bool HasCommentBan { get; set; }
    public bool HasBidBan { get; set; }
    public bool HoldOptional { get; set; }
    /// <summary>
    /// Kept alongside the numeric Id; defaults to Guid.Empty when unset.
    /// </summary>
    public Guid ExternalId { get; set; }
    /// <summary>
    /// Declared nullable yet initialised to an empty string, so a new instance holds "" but
    /// assignment can still set null.
    /// </summary>
    public string? IDVData { get; set; } = "";
    public bool IsSubscribedToNewsletter { get; set; }
    public bool IsSeller { get; set; }
    public bool IsVIP { get; set; }
}
