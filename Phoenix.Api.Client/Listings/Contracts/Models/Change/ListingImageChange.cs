/*
 * Change payload for one listing image: file, title, tags, width and height, position and active
 * flag. Each of these can be left null.
 */
using Phoenix.Common.Types;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingImageChange
{
    public FileReference File { get; set; }
    public string Title { get; set; }
    public List<string> Tags { get; set; }
    public int? Width { get; set; }
    public int? Height { get; set; }
    public int? OrderIndex { get; set; }
    public bool? IsActive { get; set; }
}
