/*
 * Holds the values for the last-hour reminder to people watching an auction: recipient, image,
 * title, formatted end time and a link processed by AddUtmToUrl. The constructor matches the 12-
 * and 24-hour watcher variants; only the subject and campaign query string passed to the base
 * change.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class WatcherAuctionEndingSoon1HourDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        /// <summary>
        /// Leaves all five properties null for code that assigns them later.
        /// </summary>
        public WatcherAuctionEndingSoon1HourDto()
        {
        }

        public WatcherAuctionEndingSoon1HourDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Last chance to bid – {title} auction ends in one hour",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=watcher_ending_1hr")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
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
