/*
 * Carries a nullable new password and reset token, plus an execution time.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class ResetPasswordDto
{
	public string? NewPassword { get; set; }

	public string? ResetPasswordToken { get; set; }

	public DateTime ExecutedTime { get; set; }
}
