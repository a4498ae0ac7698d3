/*
 * Error body with lowercase JSON names mapped by System.Text.Json attributes. Status stays null
 * when the field is absent, and Errors maps each key to an array of messages.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Phoenix.Api.Client;

public class ProblemDetails
{
    [JsonPropertyName("status")]
    public int? Status { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; } = "";

    [JsonPropertyName("title")]
    public string Title { get; set; } = "";

    [JsonPropertyName("detail")]
    public string Detail { get; set; } = "";

    [JsonPropertyName("instance")]
    public string Instance { get; set; } = "";

    [JsonPropertyName("errors")]
    public Dictionary<string, string[]> Errors { get; set; } = [];
}
