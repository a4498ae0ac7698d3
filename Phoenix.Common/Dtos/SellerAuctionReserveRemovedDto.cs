/*
 * Carries the fields for the email telling a seller the reserve was removed from their auction:
 * recipient, image, title and a link. No amounts are taken, so the template cannot show the former
 * reserve. The link is the only value transformed, by AddUtmToUrl.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionReserveRemovedDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        /// <summary>
        /// Leaves all four properties null.
        /// </summary>
        public SellerAuctionReserveRemovedDto()
        {
        }

        public SellerAuctionReserveRemovedDto(
            string recipient,
            string imageUrl,
            string title,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"The reserve on your {title} auction has been removed",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_reserve_removed")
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
