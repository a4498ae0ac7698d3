/*
 * Update request wrapping a CategoryChange, initialized to an empty instance.
 */
using Phoenix.Listings.Contracts.Models.Change;

namespace Phoenix.Listings.Contracts.Requests;

public class UpdateCategoryRequest
{

    public CategoryChange Category { get; set; } = new();
}
