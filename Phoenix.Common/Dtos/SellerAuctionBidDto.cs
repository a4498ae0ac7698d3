/*
 * Carries the values for the email a seller gets when their auction receives a bid. The full
 * constructor passes the name, address, a subject built from the title and a fixed campaign query
 * string to the base, then fills the properties, turning the amount and end time into display
 * strings with base helpers and the link with AddUtmToUrl.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionBidDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public SellerAuctionBidDto()
        {
        }

        /// <summary>
        /// The base constructor runs before this body, so whatever it keeps from its arguments
        /// already exists when the helper calls below execute.
        /// </summary>
        public SellerAuctionBidDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amount,
            CurrencyCode currency,
            string auctionUsername,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"You have received a new bid on your {title}",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_new_bid")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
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
