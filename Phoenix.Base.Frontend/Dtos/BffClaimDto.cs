/*
 * Data holder that pairs a claim's type string with an untyped value.
 */
namespace Phoenix.Base.Frontend.Dtos
{
    public class BffClaimDto
    {
        public object? value { get; set; }

        public string type { get; set; } = "";
    }
}
