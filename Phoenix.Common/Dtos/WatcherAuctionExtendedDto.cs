/*
 * Carries the fields for telling watchers that an auction has been extended. Only the new end time
 * is taken, formatted by ConvertTimeToString, so the template cannot show how much time was added.
 * The link goes through AddUtmToUrl.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class WatcherAuctionExtendedDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public WatcherAuctionExtendedDto()
        {
        }

        public WatcherAuctionExtendedDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to)
            : base(fullName,
                to,
                $"{title} auction extended",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=watcher_auction_extended")
        {
            // Recipient is set separately from the to and fullName arguments given to the base,
            // and nothing here ties them together.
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
