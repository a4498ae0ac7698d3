/*
 * A reduced feed record that holds only a stock number and a status, both required.
 */
namespace Phoenix.Website.Shared.Dtos.Json
{
    public class ClassicFeedSlim
    {
        required public string StockNumber { get; set; }
        required public string Status { get; set; }
    }
}
