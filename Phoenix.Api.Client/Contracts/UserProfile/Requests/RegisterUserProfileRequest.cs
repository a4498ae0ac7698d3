/*
 * Registration data for a new profile, including the password and address. Every positional value
 * is non-nullable and must be supplied.
 */
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Types;

namespace Phoenix.Contracts.UserProfile.Requests;

public record RegisterUserProfileRequest(
    string Username,
    string Password,
    string FirstName,
    string MiddleName,
    string LastName,
    string Email,
    PhoneNumber Phone,
    string AvatarPath,
    Address Address,
    bool IsSeller
);
