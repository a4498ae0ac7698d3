/*
 * Holds three nullable strings describing a stored photo file.
 */
namespace Phoenix.Website.Backend.Dtos;


public class ProfilePhotoDto
{
	public string? FileName { get; set; }
	public string? StoredFileName { get; set; }
	public string? ContentType { get; set; }
}
