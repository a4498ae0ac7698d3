/*
 * Holds the data for the email confirming that a seller's auction is scheduled. The constructor
 * formats the start and end times with ConvertTimeToString. It then derives a length-in-days label
 * from the raw DateTime values via CalculateDays before processing the link.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionScheduledDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public SellerAuctionScheduledDto()
        {
        }

        public SellerAuctionScheduledDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionStartTime,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Your {title} auction is scheduled",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_auction_scheduled")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            AuctionStartTime = ConvertTimeToString(auctionStartTime);
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            Days = CalculateDays(auctionEndTime, auctionStartTime);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string AuctionStartTime { get; set; }
        public string AuctionEndTime { get; set; }
        public string Days { get; set; }
        public string Forward { get; set; }

        /// <summary>
        /// Rounds the span to the nearest whole day, with halves going away from zero, and adds "s"
        /// only when the result exceeds 1. Exactly 7 days gives "7 days", 2.5 days gives "3 days",
        /// 1.4 days gives "1 day" and 0.4 days gives "0 day". DateTime subtraction ignores Kind, so
        /// both times must be in the same zone for the count to hold.
        /// </summary>
        private string CalculateDays(DateTime auctionEndTime, DateTime auctionStartTime)
        {
            var days = Math.Round((auctionEndTime - auctionStartTime).TotalDays, MidpointRounding.AwayFromZero);
            var daysDescription = $"{(int) days} day";
            if (days > 1)
            {
                daysDescription += "s";
            }

            return daysDescription;
        }
    }
}
