/*
 * Supplies the email telling a seller that their application is under review. The constructor
 * passes the recipient details, a subject built from the title and a campaign query string to the
 * base. It then formats the submitted price as the reserve and processes the link with
 * AddUtmToUrl.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionNeedsReviewDto : BaseTemplateModelDto, IImageUrl, IRecipient
    {
        private string _imageUrl;

        public SellerAuctionNeedsReviewDto()
        {
        }

        public SellerAuctionNeedsReviewDto(
            string recipient,
            string title,
            decimal price,
            CurrencyCode currency,
            string forward,
            string imageUrl,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Application for {title} needs review",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_needs_review")
        {
            Recipient = recipient;
            Title = title;
            // The incoming price parameter becomes ReservePrice, formatted by
            // ConvertReservePriceToString in the given currency; this class has no separate Amount
            // property.
            ReservePrice = ConvertReservePriceToString(price, currency);
            Forward = AddUtmToUrl(forward);
            ImageUrl = imageUrl;
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string ReservePrice { get; set; }

        public string Forward { get; set; }

        public string ImageUrl { get; set; }
    }
}
