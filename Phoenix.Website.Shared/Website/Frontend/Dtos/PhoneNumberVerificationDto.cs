/*
 * Pairs an email with a verification code, both empty by default.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class PhoneNumberVerificationDto
{
	public string Email { get; set; } = "";

	public string Code { get; set; } = "";
}
