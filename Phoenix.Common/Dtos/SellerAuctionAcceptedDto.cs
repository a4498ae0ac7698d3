/*
 * Holds the approval notice for a seller. The recipient and title are copied, and the title builds
 * the subject, so "Oak Desk" gives "Application for Oak Desk approved". No link or amount is
 * taken.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionAcceptedDto : BaseTemplateModelDto, IRecipient
    {
        public SellerAuctionAcceptedDto()
        {
        }

        public SellerAuctionAcceptedDto(
            string recipient,
            string title,
            string fullName,
            string to) : base(fullName, to, $"Application for {title} approved", "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_auction_accepted")
        {
            Recipient = recipient;
            Title = title;
        }

        public string Recipient { get; set; }

        public string Title { get; set; }
    }
}
