/*
 * Pairs a title with an integer count; the title starts empty.
 */
namespace Phoenix.Listings.Contracts.Models;

public class Suggestion
{
    public int Count { get; set; }
    public string Title { get; set; } = "";
}
