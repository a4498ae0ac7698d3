/*
 * Holds the last-hour reminder for a bidder. It matches the 12- and 24-hour reminders field for
 * field and differs only in its subject text and its bidder_ending_1hr campaign.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionEndingSoon1HourDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAuctionEndingSoon1HourDto()
        {
        }

        public BidderAuctionEndingSoon1HourDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Last chance to increase your bid – {title} auction ends in one hour", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_ending_1hr")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            // AuctionEndTime receives formatted text from the inherited helper, not a DateTime, so
            // readers of the property cannot compute the remaining time from it.
            AuctionEndTime = ConvertTimeToString(auctionEndTime);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string AuctionEndTime { get; set; }

        public string Forward { get; set; }
    }
}
