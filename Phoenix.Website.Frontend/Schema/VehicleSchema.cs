/*
 * Defines the object graph for a schema.org Car description in JSON-LD. CarSchema nests a brand,
 * an odometer reading, an engine and an offer. Each node has a fixed "@type" value, and the root
 * also carries a fixed "@context", both written through JsonPropertyName attributes. The lowercase
 * property names match the vocabulary's field names, so they serialize without renaming.
 */
using System.Text.Json.Serialization;

namespace Phoenix.Website.Frontend.Schema;
public class CarSchema
{
  /// <summary>
  /// Getter-only, so this value is serialized but never taken from input.
  /// </summary>
  [JsonPropertyName("@context")]
  public string context { get; } = "https://schema.org";

  [JsonPropertyName("@type")]
  public string type { get; } = "Car";

  public string name { get; set; } = "";

  public string description { get; set; } = "";

  public string[] image { get; set; } = [];

  public string url { get; set; } = "";

  public string mainEntityOfPage { get; set; } = "";

  public string color { get; set; } = "";

  /// <summary>
  /// Unlike most string fields here, this one has no default and stays null until it is set.
  /// </summary>
  public string itemCondition { get; set; }

  public string vehicleIdentificationNumber { get; set; }

  public string vehicleInteriorColor { get; set; } = "";

  public string vehicleModelDate { get; set; } = "";

  public string model { get; set; } = "";

  public Brand brand { get; set; } = new();

  public MileageFromOdometer mileageFromOdometer { get; set; } = new();

  public VehicleEngine vehicleEngine { get; set; } = new();

  /// <summary>
  /// Left null unless assigned, whereas the other nested nodes start as empty instances.
  /// </summary>
  public Offer offers { get; set; }
}
public class VehicleEngine
{
  [JsonPropertyName("@type")]
  public string type { get; } = "EngineSpecification";

  public string name { get; set; } = "";
}

public class Offer
{
  [JsonPropertyName("@type")]
  public string type { get; } = "Offer";

  public decimal price { get; set; }

  public string priceCurrency { get; set; } = "";

  public string availability { get; set; }
}

public class MileageFromOdometer
{
  [JsonPropertyName("@type")]
  public string type { get; } = "QuantitativeValue";

  public decimal value { get; set; }

  public string unitCode { get; set; } = "";
}
public class Brand
{
  [JsonPropertyName("@type")]
  public string type { get; } = "Brand";

  public string name { get; set; } = "";
}
