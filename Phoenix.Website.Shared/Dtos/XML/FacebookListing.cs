/*
 * One vehicle entry in an XML feed for Facebook, where each property is written as the snake_case
 * element named in its XmlElement attribute. Properties marked required must be set in an object
 * initialiser, while the optional ones carry fixed defaults. Mileage and images are nested types
 * from the same folder.
 */
using System.Xml.Serialization;

namespace Phoenix.Website.Shared.Dtos.XML;

public class FacebookListingDto
{
    [XmlElement("fb_page_id")]
    public required long FbPageId { get; set; }

    [XmlElement("vehicle_id")]
    public required string VehicleId { get; set; }

    [XmlElement("title")]
    public required string Title { get; set; }

    [XmlElement("description")]
    public required string Description { get; set; }

    [XmlElement("url")]
    public required string Url { get; set; }

    [XmlElement("make")]
    public required string Make { get; set; }

    [XmlElement("model")]
    public required string Model { get; set; }

    [XmlElement("year")]
    public required int Year { get; set; }

    [XmlElement("mileage")]
    public required MileageFacebookFeedDto Mileage { get; set; }

    /// <summary>
    /// XmlElement on a list writes each image as its own repeated image element with no wrapping
    /// list element.
    /// </summary>
    [XmlElement("image")]
    public required List<ImageFacebookFeedDto> Images { get; set; } = null!;

    [XmlElement("price")]
    public required string Price { get; set; } // ISO 4217 currency code

    [XmlElement("address")]
    public required Address Address { get; set; }

    // Recommended

    [XmlElement("exterior_color")]
    public required string ExteriorColor { get; set; }

    [XmlElement("date_first_on_lot")]
    public string DateFirstOnLot { get; set; }

    /// <summary>
    /// Auction dates are strings, so the caller chooses the format written to the feed.
    /// </summary>
    [XmlElement("date_auction_start")]
    public required string DateAuctionStart { get; set; }

    [XmlElement("date_auction_end")]
    public required string DateAuctionEnd { get; set; }

    // Optional

    [XmlElement("body_style")]
    public string BodyStyle { get; set; } = "OTHER";

    /// <summary>
    /// Like BodyStyle above and the two properties below, this has a fixed default, CPO here, that
    /// is written unless overwritten.
    /// </summary>
    [XmlElement("state_of_vehicle")]
    public string StateOfVehicle { get; set; } = "CPO";

    [XmlElement("availability")]
    public string Availability { get; set; } = "available";

    [XmlElement("status")]
    public string Status { get; set; } = "active";

    /// <summary>
    /// The two custom labels carry a status and an auction tier; both are required, so callers must
    /// set them even though each has an empty default.
    /// </summary>
    [XmlElement("custom_label_0")]
    public required string CustomStatus { get; set; } = "";

    [XmlElement("custom_label_1")]
    public required string AuctionTier { get; set; } = "";
}
