/*
 * Builds the new-bid notice for a bidder. The amount and currency collapse into one formatted
 * string, the end time becomes text, and the forward link gets the bidder_new_bid campaign
 * parameters. The title feeds both the Title property and the subject, e.g. "New bid on Oak Desk".
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionBidDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAuctionBidDto()
        {
        }

        public BidderAuctionBidDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amount,
            CurrencyCode currency,
            string auctionUsername,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"New bid on {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_new_bid")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            // Only the formatted text survives; the decimal amount and the currency code are not
            // kept on the object.
            Amount = ConvertPriceToString(amount, currency);
            AuctionUsername = auctionUsername;
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Amount { get; set; }

        public string AuctionUsername { get; set; }

        public string AuctionEndTime { get; set; }

        public string Forward { get; set; }
    }
}
