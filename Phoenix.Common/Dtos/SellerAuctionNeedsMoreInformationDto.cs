/*
 * Model for the email asking a seller to add information to an application. Unlike most of the
 * auction messages, it takes no image and implements only IRecipient. The message text is stored
 * unchanged, while the link goes through AddUtmToUrl.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionNeedsMoreInformationDto : BaseTemplateModelDto, IRecipient
    {
        public SellerAuctionNeedsMoreInformationDto()
        {
        }

        public SellerAuctionNeedsMoreInformationDto(
            string recipient,
            string title,
            string message,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Application {title} needs more information",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_more_info")
        {
            Recipient = recipient;
            Title = title;
            // Stored as given, with no formatting or trimming, so the template shows exactly the
            // text the caller passed.
            Message = message;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string Forward { get; set; }
    }
}
