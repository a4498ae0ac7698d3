/*
 * Holds the withdrawal notice. The recipient, image and title are copied, the forward link is
 * tagged with campaign parameters, and the subject is the title followed by " withdrawn".
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionWithdrawnDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAuctionWithdrawnDto()
        {
        }

        public BidderAuctionWithdrawnDto(
            string recipient,
            string imageUrl,
            string title,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"{title} withdrawn", "?utm_source=sendgrid&utm_medium=email&utm_campaign=auction_withrawn")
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
