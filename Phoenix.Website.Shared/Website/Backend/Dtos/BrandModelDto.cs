/*
 * Holds a single model title, an empty string by default.
 */
namespace Phoenix.Website.Backend.Dtos;

public class BrandModelDto
{
	public string Title { get; set; } = "";
}
