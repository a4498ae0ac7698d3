/*
 * Collects the fields for the message sent to a seller when their auction sells. All values arrive
 * through the constructor. After the base receives the name, address, a subject naming the title
 * and a campaign query string, the body converts the sale amount and end time to text with base
 * helpers and passes the link through AddUtmToUrl.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionEndSoldDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        /// <summary>
        /// Leaves every property of this class null, so the template gets content only if code
        /// assigns the properties afterwards.
        /// </summary>
        public SellerAuctionEndSoldDto()
        {
        }

        public SellerAuctionEndSoldDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionEndTime,
            decimal amount,
            CurrencyCode currency,
            string auctionUsername,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Congratulations, your {title} has sold!",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_auction_sold")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            Amount = ConvertPriceToString(amount, currency);
            AuctionUsername = auctionUsername;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string AuctionEndTime { get; set; }

        public string Amount { get; set; }

        public string AuctionUsername { get; set; }

        public string Forward { get; set; }
    }
}
