/*
 * Pairs a type name with data held as JSON text; both are nullable.
 */
namespace Phoenix.Website.Shared.Dtos.Image
{
    public class SetEntryDto
    {
        public string? TypeName { get; set; }
        public string? DataAsJSON { get; set; }
    }
}
