/*
 * Maps a JSON notification with snake_case keys session_id, resource_id and topic onto properties.
 * Keys absent from the JSON leave the empty-string defaults.
 */
using System.Text.Json.Serialization;

namespace Phoenix.Website.Shared.Dtos;

public class YotiNotification
{
    [JsonPropertyName("session_id")] public string SessionId { get; set; } = string.Empty;

    [JsonPropertyName("resource_id")] public string ResourceId { get; set; } = string.Empty;

    [JsonPropertyName("topic")] public string Topic { get; set; } = string.Empty;
}
