/*
 * Holds one question and answer pair, both empty by default.
 */
namespace Phoenix.Website.Shared.Dtos.FAQ
{
    public class FaqDto
    {
        public string Question { get; set; } = "";

        public string Answer { get; set; } = "";
    }
}
