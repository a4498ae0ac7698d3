/*
 * Holds a public subset of a user profile: display fields, join date, ban flags and two
 * verification booleans. It carries no email, phone or numeric id.
 */
using System;

namespace Phoenix.Website.Shared.Dtos;

public class PublicUserDto
{
    public string ProfilePhoto { get; set; } = "";
    public string Username { get; set; } = "";
    public string Bio { get; set; } = "";
    public DateOnly JoinedDate { get; set; }
    public bool HasBan { get; set; }
    public bool HasCommentBan { get; set; }
    public bool HasBidBan { get; set; }
    public bool HasVerifiedEmail { get; set; }
    public bool HasVerifiedID { get; set; }
}
