/*
 * Builds the auction-won notice. The constructor turns raw auction data into display strings. It
 * then hands the full name, address, subject and campaign query string to the base class. The
 * title is embedded in the subject, so a title of "Oak Desk" gives "Congratulations, you have won
 * the Oak Desk auction!".
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class AuctionEndWonDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public AuctionEndWonDto()
        {
        }

        public AuctionEndWonDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionEndTime,
            decimal amount,
            CurrencyCode currency,
            string sellerUsername,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Congratulations, you have won the {title} auction!", "?utm_source=sendgrid&utm_medium=email&utm_campaign=auction_won")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            // The end time and price are stored only as formatted text, and the currency code is
            // not kept. Assigning AuctionEndTime or Amount later bypasses these inherited helpers.
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            Amount = ConvertPriceToString(amount, currency);
            SellerUsername = sellerUsername;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string AuctionEndTime { get; set; }

        public string Amount { get; set; }

        public string SellerUsername { get; set; }

        public string Forward { get; set; }
    }
}
