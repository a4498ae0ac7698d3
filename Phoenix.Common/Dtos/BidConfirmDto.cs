/*
 * Holds the text for a bid confirmation. The constructor formats the amount in the given currency
 * and the end time through inherited helpers. It passes the base class the subject "Your bid on "
 * plus the title, together with the bid_confirmed campaign query string.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidConfirmDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        /// <summary>
        /// The empty constructor assigns nothing here, so every property declared in this class
        /// stays null until it is set.
        /// </summary>
        public BidConfirmDto()
        {
        }

        public BidConfirmDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amount,
            CurrencyCode currency,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Your bid on {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bid_confirmed")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            Amount = ConvertPriceToString(amount, currency);
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Amount { get; set; }

        public string AuctionEndTime { get; set; }

        public string Forward { get; set; }
    }
}
