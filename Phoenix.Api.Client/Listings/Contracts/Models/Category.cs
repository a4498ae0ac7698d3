/*
 * Category entity in a tree linked by ParentCategoryId, with paths, texts, image and icon, an
 * order index and display flags.
 */
using Phoenix.Base.Contracts;
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;

public class Category : Entity
{
    public long ParentCategoryId { get; set; }
    public string Title { get; set; } = "";
    public string Path { get; set; } = "";
    public string FullPath { get; set; } = "";
    public string ShortDescription { get; set; } = "";
    public string Description { get; set; } = "";
    public FileReference Image { get; set; } = new();
    public FileReference Icon { get; set; } = new();
    public int OrderIndex { get; set; }
    /// <summary>
    /// Both display flags default to true, while IsEnabled defaults to false.
    /// </summary>
    public bool ShowsSubcategories { get; set; } = true;
    public bool ShowsListings { get; set; } = true;
    public bool IsEnabled { get; set; }
}
