/*
 * Change payload for a category: texts, path, image and icon, plus optional parent, position and
 * visibility settings. Every property is a reference or nullable type, so each one can be left
 * null.
 */
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models.Change;

public class CategoryChange
{
    public string Title { get; set; }
    public string Path { get; set; }
    public string ShortDescription { get; set; }
    public string Description { get; set; }
    public FileReference Image { get; set; }
    public FileReference Icon { get; set; }

    public long? ParentCategoryId { get; set; }

    public int? OrderIndex { get; set; }

    public bool? IsEnabled { get; set; }

    public bool? ShowsSubcategories { get; set; }
    public bool? ShowsListings { get; set; }
}
