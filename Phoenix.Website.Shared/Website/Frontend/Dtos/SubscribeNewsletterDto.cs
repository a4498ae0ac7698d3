/*
 * Holds an optional email and form name, both nullable strings.
 */
namespace Phoenix.Website.Frontend.Dtos;

#nullable enable

public class SubscribeNewsletterDto
{
    public string? Email { get; set; }

    public string? FormName { get; set; }
}
