/*
 * Carries only an email string, with no default value assigned.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class ForgotPasswordDto
{
	public string Email { get; set; }
}
