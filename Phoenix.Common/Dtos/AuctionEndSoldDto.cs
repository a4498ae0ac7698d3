/*
 * Builds the data for the message about an auction that sold. It mirrors AuctionEndLostDto field
 * for field: the end time and the amount become strings through base helpers, and the forward link
 * goes through AddUtmToUrl. It differs only in the text and campaign query string given to the
 * base. The parameterless constructor leaves every property null.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos;

public class AuctionEndSoldDto : BaseTemplateModelDto, IRecipient, IImageUrl
{
    public AuctionEndSoldDto() { }
    /// <summary>
    /// Title "Lamp" yields the text "Lamp has sold".
    /// </summary>
    public AuctionEndSoldDto(string recipient, string imageUrl, string title, DateTime auctionEndTime, decimal amount, CurrencyCode currency, string auctionUsername, string forward, string fullName, string to) : base(fullName, to, $"{title} has sold", "?utm_source=sendgrid&utm_medium=email&utm_campaign=auction_sold")
    {
        Recipient = recipient;
        ImageUrl = imageUrl;
        Title = title;
        AuctionEndTime = ConvertTimeToString(auctionEndTime);
        Amount = ConvertPriceToString(amount, currency);
        AuctionUsername = auctionUsername;
        Forward = AddUtmToUrl(forward);
    }

    public string Recipient { get; set; } = null!;
    public string ImageUrl { get; set; } = null!;
    public string Title { get; set; } = null!;
    public string AuctionEndTime { get; set; } = null!;
    public string Amount { get; set; } = null!;
    public string AuctionUsername { get; set; } = null!;
    public string Forward { get; set; } = null!;
}
