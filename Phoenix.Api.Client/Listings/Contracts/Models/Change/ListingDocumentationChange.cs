/*
 * Change payload for a listing's documentation: notes and a list of document file references, both
 * null until set.
 */
using Phoenix.Common.Types;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingDocumentationChange
{
    public string Notes { get; set; }
    public List<FileReference> Documents { get; set; }
}
