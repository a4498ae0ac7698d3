/*
 * Holds the confirmation for a buyer's inquiry. The buyer's username, email, message text and
 * title are copied as given, and the subject tells the sender that the inquiry on that title went
 * to the seller. No forward link is taken, so no link is tagged with campaign parameters here.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class ContactBuyerToSellerDto : BaseTemplateModelDto, IRecipient
    {
        public ContactBuyerToSellerDto()
        {
        }

        public ContactBuyerToSellerDto(
            string recipient,
            string buyerUsername,
            string buyerEmail,
            string text,
            string title,
            string fullName,
            string to) : base(fullName, to, $"We have sent your inquiry on {title} to the seller", "?utm_source=sendgrid&utm_medium=email&utm_campaign=contact_buyer_to_seller")
        {
            Recipient = recipient;
            BuyerUsername = buyerUsername;
            BuyerEmail = buyerEmail;
            Text = text;
            Title = title;
        }

        public string Recipient { get; set; }

        public string BuyerUsername { get; set; }

        public string BuyerEmail { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }
    }
}
