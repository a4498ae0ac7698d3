/*
 * Holds the confirmation for a seller's reply. The seller's username, reply text and title are
 * copied as given, and the subject says the response on that title went to the buyer. Unlike the
 * buyer-to-seller model, it carries no email address and no forward link.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class ContactSellerToBuyerDto : BaseTemplateModelDto, IRecipient
    {
        public ContactSellerToBuyerDto()
        {
        }

        public ContactSellerToBuyerDto(
            string recipient,
            string sellerUsername,
            string text,
            string title,
            string fullName,
            string to) : base(fullName, to, $"We have sent your response on {title} to the buyer", "?utm_source=sendgrid&utm_medium=email&utm_campaign=contact_seller_to_buyer")
        {
            Recipient = recipient;
            SellerUsername = sellerUsername;
            Text = text;
            Title = title;
        }

        public string Recipient { get; set; }

        public string SellerUsername { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }
    }
}
