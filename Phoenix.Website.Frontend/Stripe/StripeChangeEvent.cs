namespace Phoenix.Website.Frontend.Stripe;

using System.Text.Json.Serialization;

/// <summary>
/// Payload of a Stripe Elements change event; property names match the camelCase JSON fields Stripe
/// sends.
/// </summary>
public class StripeChangeEvent
{
    [JsonPropertyName("brand")]
    public string? Brand { get; set; }
    
    [JsonPropertyName("complete")]
    public bool Complete { get; set; }
    
    [JsonPropertyName("elementType")]
    public string? ElementType { get; set; }
    
    [JsonPropertyName("empty")]
    public bool Empty { get; set; }
    
    /// <summary>
    /// Null when the event reports no error.
    /// </summary>
    [JsonPropertyName("error")]
    public StripeError? Error { get; set; }
    
    // Until the backend is JSanitized, these properties must not be removed. Even if ReSharper says they are unnecessary.
    [JsonPropertyName("value")]
    public object? Value { get; set; }
}

public class StripeError
{
    [JsonPropertyName("code")]
    public string? Code { get; set; }
    
    [JsonPropertyName("message")]
    public string? Message { get; set; }
    
    [JsonPropertyName("type")]
    public string? Type { get; set; }
}
