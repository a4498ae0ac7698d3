/*
 * Holds an integer email type and an optional string-to-string content map.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class EmailVerificationDto
{
	public int EmailType { get; set; }

	public Dictionary<string, string>? Content { get; set; }
}
