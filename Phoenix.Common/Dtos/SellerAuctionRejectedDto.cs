/*
 * Holds the data for the email telling a seller their application was rejected: the recipient, the
 * title and a message, all stored as passed. Unlike most of these messages it has no link
 * property, so AddUtmToUrl is never called; only the base constructor receives the campaign query
 * string.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionRejectedDto : BaseTemplateModelDto, IRecipient
    {
        public SellerAuctionRejectedDto()
        {
        }

        public SellerAuctionRejectedDto(
            string recipient,
            string title,
            string message,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Application for {title} rejected",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_auction_rejected")
        {
            Recipient = recipient;
            Title = title;
            Message = message;
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }
    }
}
