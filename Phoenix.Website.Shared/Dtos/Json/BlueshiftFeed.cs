/*
 * Describes one feed item for a listing, serialized with Newtonsoft.Json, where each JsonProperty
 * attribute fixes the output key. Every settable member is marked required, so an object
 * initializer that leaves one out fails to compile. Availability is the exception because it is
 * computed and get-only.
 */
using Newtonsoft.Json;

namespace Phoenix.Website.Shared.Dtos.Json
{
    public class BlueshiftFeed
    {
        /// <summary>
        /// These key names apply only under Newtonsoft.Json; System.Text.Json does not read this
        /// JsonPropertyAttribute.
        /// </summary>
        [JsonProperty("evtaro_id")]
        required public long Id { get; set; }

        [JsonProperty("evtaro_title")]
        required public string Title { get; set; }

        [JsonProperty("evtaro_url")]
        required public string Url { get; set; }

        [JsonProperty("evtaro_image")]
        required public string Image { get; set; }

        [JsonProperty("evtaro_brand")]
        required public string Brand { get; set; }

        [JsonProperty("evtaro_model")]
        required public string Model { get; set; }

        [JsonProperty("evtaro_start_date")]
        required public DateTime Start { get; set; }

        [JsonProperty("evtaro_end_date")]
        required public DateTime End { get; set; }

        [JsonProperty("evtaro_price")]
        required public decimal Price { get; set; }

        [JsonProperty("evtaro_location")]
        required public string Location { get; set; } //City, State

        [JsonProperty("evtaro_year")]
        required public int Year { get; set; }

        [JsonProperty("evtaro_exterior")]
        required public string Exterior { get; set; } //color

        [JsonProperty("evtaro_interior")]
        required public string Interior { get; set; } //color

        [JsonProperty("evtaro_preview_date")]
        required public DateTime Preview { get; set; }

        [JsonProperty("evtaro_category")]
        required public string Category { get; set; }

        /// <summary>
        /// Get-only and always returns the same literal, so every serialized item carries an
        /// identical value and no initializer can set it.
        /// </summary>
        [JsonProperty("evtaro_availability")]
        public string Availability => "availability";

        [JsonProperty("evtaro_currency")]
        required public string Currency { get; set; }
    }
}
