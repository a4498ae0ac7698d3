using Melnoro.Listings.Contracts.Models.Change;

namespace Melnoro.Listings.Contracts.Requests;

public class CreateCategoryRequest
{
    public CategoryChange Category { get; set; } = new();
}
