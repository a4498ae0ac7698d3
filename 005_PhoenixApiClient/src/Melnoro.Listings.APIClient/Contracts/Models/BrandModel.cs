using Melnoro.Base.Contracts;

namespace Melnoro.Listings.Contracts.Models;

public class BrandModel : Entity
{
    public string Title { get; set; } = "";
}
