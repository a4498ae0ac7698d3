/*
 * Immutable positional record describing a full user profile. It holds names, contact and
 * verification state, address, seller and activity data, ban flags, two Guid identifiers, approval
 * status and company fields. Members marked with ? may carry null, while the others, such as the
 * three ban flags and both Guids, are declared non-nullable.
 */
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Types;
using System;

namespace Phoenix.Contracts.UserProfile.Responses;

/// <summary>
/// Arguments are positional, so reordering these parameters changes the meaning of every
/// constructor call and deconstruction that relies on their order.
/// </summary>
public record UserProfileResponse(long Id,
                                  string Username,
                                  string GivenName,
                                  string? MiddleName,
                                  string LastName,
                                  string Email,
                                  bool? IsEmailVerified,
                                  PhoneNumber? Phone,
                                  bool? IsPhoneVerified,
                                  string? AvatarPath,
                                  Address? Address,
                                  bool? IsSeller,
                                  DateOnly? JoinedDate,
                                  DateTimeOffset? LastActivityTime,
                                  string? Bio,
                                  bool HasCommentBan,
                                  bool HasBiddingBan,
                                  bool HasBan,
                                  Guid ExternalId,
                                  Guid UserGuid,
                                  IdentityApprovalStatus IdentityApprovalStatus,
                                  string CompanyName,
                                  string PointOfContact,
                                  string Notes,
                                  bool HoldOptional);
