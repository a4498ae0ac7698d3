/*
 * Describes a brand by its logo and title, holding its models in a list.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Backend.Dtos;

public class BrandDto
{
	public FileReference Logo { get; set; } = new();
	public string Title { get; set; } = "";
	public List<BrandModelDto> Models { get; set; } = new();
}
