/*
 * Holds one model title within a brand's Models list; the title defaults to empty.
 */
namespace Phoenix.Website.Shared.Dtos.Brand
{
    public class BrandModelDto
    {
        public string Title { get; set; } = "";
    }
}
