/*
 * Brand entity with a title, a logo file reference and its list of BrandModel entries.
 */
using Phoenix.Base.Contracts;
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;

public class Brand : Entity
{
    public string Title { get; set; } = "";
    public FileReference Logo { get; set; } = new();
    public List<BrandModel> Models { get; set; } = new();
}
