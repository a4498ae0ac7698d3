/*
 * Models the seller email sent when an auction has one hour left to run. Its constructor matches
 * the 12- and 24-hour seller variants argument for argument. Only the subject and campaign query
 * string handed to the base differ.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionEndingSoon1HourDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public SellerAuctionEndingSoon1HourDto()
        {
        }

        public SellerAuctionEndingSoon1HourDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amountHighest,
            CurrencyCode currency,
            string maxBidderUsername,
            DateTime auctionEndTime,
            decimal reservePrice,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Your {title} auction ends in one hour",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_ending_1hr")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            // The highest bid goes through ConvertPriceToString and the reserve through
            // ConvertReservePriceToString, both in the same currency, so the template receives two
            // preformatted strings rather than numbers it could compare.
            AmountHighest = ConvertPriceToString(amountHighest, currency);
            MaxBidderUsername = maxBidderUsername;
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            ReservePrice = ConvertReservePriceToString(reservePrice, currency);
            // This runs after the base constructor, so the campaign query string passed above has
            // already reached the base when the link is processed.
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string AmountHighest { get; set; }

        public string MaxBidderUsername { get; set; }

        public string AuctionEndTime { get; set; }

        public string ReservePrice { get; set; }

        public string Forward { get; set; }
    }
}
