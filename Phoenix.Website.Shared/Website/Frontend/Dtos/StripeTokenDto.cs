/*
 * Wraps a single token string, which is empty by default.
 */
namespace Phoenix.Website.Frontend.Dtos;

public class StripeTokenDto
{
	public string Token { get; set; } = "";
}
