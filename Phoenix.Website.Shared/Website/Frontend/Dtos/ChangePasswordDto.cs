/*
 * Carries an email, the current and new passwords, and an execution time.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class ChangePasswordDto
{
	public DateTime ExecutedTime { get; set; }

	public string Email { get; set; } = "";

	public string CurrentPassword { get; set; } = "";

	public string NewPassword { get; set; } = "";
}
