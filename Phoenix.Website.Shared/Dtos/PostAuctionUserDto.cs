/*
 * Holds user profile and contact fields as plain strings, all defaulting to empty. Phone is a
 * string here, unlike UserDto's PhoneNumber.
 */
namespace Phoenix.Website.Shared.Dtos;

public class PostAuctionUserDto
{
    public string GivenNames { get; set; } = "";
    public string LastName { get; set; } = "";
    public string Email { get; set; } = "";
    public string Username { get; set; } = "";
    public string Phone { get; set; } = "";
    public string Bio { get; set; } = "";
    public string ProfilePhoto { get; set; } = "";
}
