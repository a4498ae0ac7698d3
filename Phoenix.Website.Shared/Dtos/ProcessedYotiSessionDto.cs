/*
 * Carries a single State string, which is empty by default.
 */
namespace Phoenix.Website.Shared.Dtos;

public class ProcessedYotiSessionDto
{
    public string State { get; set; } = string.Empty;
}
