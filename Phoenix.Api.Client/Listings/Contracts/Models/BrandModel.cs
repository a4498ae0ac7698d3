/*
 * Model entry listed under a Brand, adding only a title to Entity.
 */
using Phoenix.Base.Contracts;

namespace Phoenix.Listings.Contracts.Models;

public class BrandModel : Entity
{
    public string Title { get; set; } = "";
}
