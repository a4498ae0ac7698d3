/*
 * Change payload for a brand model that carries only its title, which is null until set.
 */
namespace Phoenix.Listings.Contracts.Models.Change;

public class BrandModelChange
{
    public string Title { get; set; }
}
