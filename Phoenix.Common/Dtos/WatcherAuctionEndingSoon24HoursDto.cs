/*
 * Builds the watcher reminder sent a day before an auction ends. After the base constructor gets
 * the full name, address, a subject built from the title and a campaign query string, the body
 * copies the recipient, image and title. It then converts the end time and the link through
 * ConvertTimeToString and AddUtmToUrl.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class WatcherAuctionEndingSoon24HoursDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public WatcherAuctionEndingSoon24HoursDto()
        {
        }

        /// <summary>
        /// title is used twice: it is interpolated into the subject handed to the base, and it is
        /// stored in Title for the template body.
        /// </summary>
        public WatcherAuctionEndingSoon24HoursDto(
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
                $"Get ready to bid – {title} auction ends in 24 hours",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=watcher_ending_24hr")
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
