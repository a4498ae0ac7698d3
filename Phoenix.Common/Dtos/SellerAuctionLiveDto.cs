/*
 * Holds the values for the email telling a seller that their auction has started. The constructor
 * gives the base the recipient details, a subject built from the title and a campaign query
 * string. It then stores the title, the image, the end time converted by ConvertTimeToString and
 * the link from AddUtmToUrl.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionLiveDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        /// <summary>
        /// Leaves these properties null for code that fills them after construction.
        /// </summary>
        public SellerAuctionLiveDto()
        {
        }

        public SellerAuctionLiveDto(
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
                $"Your {title} auction is now live",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_auction_started")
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
