/*
 * Holds email and password sign-in credentials, both defaulting to empty strings.
 */
namespace Phoenix.Website.Shared.Dtos;

public class SignInDto
{
    public string Email { get; set; } = "";
    public string Password { get; set; } = "";
}
