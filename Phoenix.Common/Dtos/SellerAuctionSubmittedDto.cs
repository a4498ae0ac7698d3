/*
 * Models the confirmation a seller receives after submitting an auction application. Unlike the
 * other seller messages, its subject is fixed and does not include the title, though the title is
 * still stored for the template. The link goes through AddUtmToUrl.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionSubmittedDto : BaseTemplateModelDto, IRecipient
    {
        public SellerAuctionSubmittedDto()
        {
        }

        public SellerAuctionSubmittedDto(
            string recipient,
            string title,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                "Your auction application has been submitted",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_application_submitted")
        {
            Recipient = recipient;
            Title = title;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string Forward { get; set; }
    }
}
