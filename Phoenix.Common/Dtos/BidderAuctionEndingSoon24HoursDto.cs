/*
 * Holds the 24-hour ending reminder. The constructor converts the end time to text and tags the
 * forward link with the bidder_ending_24hr campaign. It gives the base class a subject built from
 * the title, such as "Ending in 24 hours – Oak Desk auction".
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionEndingSoon24HoursDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        /// <summary>
        /// The empty constructor leaves every property declared here null, so a model built this
        /// way has no end time or link until they are assigned.
        /// </summary>
        public BidderAuctionEndingSoon24HoursDto()
        {
        }

        public BidderAuctionEndingSoon24HoursDto(
            string recipient,
            string imageUrl,
            string title,
            DateTime auctionEndTime,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Ending in 24 hours – {title} auction", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_ending_24hr")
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
