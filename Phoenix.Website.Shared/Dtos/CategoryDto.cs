/*
 * Describes one category node with title, paths, descriptions, image and icon references and an
 * order index. It also holds nested subcategories and optional listings.
 */
using System.Collections.Generic;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Shared.Dtos;

public class CategoryDto
{
    public long Id { get; set; }
    public string Title { get; set; } = "";
    public string Path { get; set; } = "";
    public string FullPath { get; set; } = "";
    public string ShortDescription { get; set; } = "";
    public string Description { get; set; } = "";
    public FileReference Image { get; set; } = new();
    public FileReference Icon { get; set; } = new();
    /// <summary>
    /// Holds nested CategoryDto instances, so categories form a tree of any depth; empty by
    /// default.
    /// </summary>
    public List<CategoryDto> Subcategories { get; set; } = new();
    /// <summary>
    /// Nullable and unset by default, unlike Subcategories, so readers must check for null.
    /// </summary>
    public List<ListingDto>? Listings { get; set; }
    public int OrderIndex { get; set; }
    /// <summary>
    /// Both display flags default to true.
    /// </summary>
    public bool ShowsSubcategories { get; set; } = true;
    public bool ShowsListings { get; set; } = true;
}
