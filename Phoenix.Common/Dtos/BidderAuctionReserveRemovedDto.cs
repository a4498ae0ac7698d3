/*
 * Holds the reserve-removed notice with the same four fields as the reserve-lowered model. Only
 * its subject, e.g. "Reserve removed on Oak Desk – next bid could win", and its campaign differ.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionReserveRemovedDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAuctionReserveRemovedDto()
        {
        }

        /// <summary>
        /// No amount is accepted, so this model says nothing about bid values.
        /// </summary>
        public BidderAuctionReserveRemovedDto(
            string recipient,
            string imageUrl,
            string title,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Reserve removed on {title} – next bid could win", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_reserve_removed")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Forward { get; set; }
    }
}
