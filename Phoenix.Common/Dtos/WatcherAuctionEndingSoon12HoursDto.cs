/*
 * Models the reminder sent to watchers twelve hours before an auction closes. Unlike the seller's
 * 12-hour message, it carries no bid or reserve data: only the recipient, image, title, end time
 * and link. The end time is formatted with ConvertTimeToString and the link is processed by
 * AddUtmToUrl.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class WatcherAuctionEndingSoon12HoursDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public WatcherAuctionEndingSoon12HoursDto()
        {
        }

        public WatcherAuctionEndingSoon12HoursDto(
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
                $"Don't miss out – {title} auction ends in 12 hours",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=watcher_ending_12hr")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            // The twelve-hour figure comes only from the subject text; the end time is shown as
            // passed.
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
