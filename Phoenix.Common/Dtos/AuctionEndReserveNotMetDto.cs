/*
 * Builds the data for the message about an auction that ended below its reserve. Unlike the sold
 * and lost variants, it carries no amount or bidder name, only recipient, image, title, an
 * end-time string and a forward link passed through AddUtmToUrl. The parameterless constructor
 * leaves the properties null.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos;

public class AuctionEndReserveNotMetDto : BaseTemplateModelDto, IRecipient, IImageUrl
{
    public AuctionEndReserveNotMetDto() { }
    /// <summary>
    /// Title "Lamp" yields "Lamp didn't meet its reserve – make an offer".
    /// </summary>
    public AuctionEndReserveNotMetDto(string recipient, string imageUrl, string title, DateTime auctionEndTime, string forward, string fullName, string to) : base(fullName, to, $"{title} didn't meet its reserve – make an offer", "?utm_source=sendgrid&utm_medium=email&utm_campaign=unsold")
    {
        Recipient = recipient;
        ImageUrl = imageUrl;
        Title = title;
        AuctionEndTime = ConvertTimeToString(auctionEndTime);
        Forward = AddUtmToUrl(forward);
    }

    public string Recipient { get; set; } = null!;
    public string ImageUrl { get; set; } = null!;
    public string Title { get; set; } = null!;
    public string AuctionEndTime { get; set; } = null!;
    public string Forward { get; set; } = null!;
}
