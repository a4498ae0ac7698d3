/*
 * Change payload for a brand: a title and a logo file reference, both null until set.
 */
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models.Change;

public class BrandChange
{
    public string Title { get; set; }
    public FileReference Logo { get; set; }
}
