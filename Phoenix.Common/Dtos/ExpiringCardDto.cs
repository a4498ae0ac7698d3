/*
 * Holds the card-expiration notice. The card number text and the primary flag are copied, forward
 * goes through AddUtmToUrl, and the subject is the fixed text "Card expiration" rather than one
 * built from a title.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class ExpiringCardDto : BaseTemplateModelDto, IRecipient
    {
        public ExpiringCardDto()
        {
        }

        public ExpiringCardDto(
            string recipient,
            string cardNumber,
            bool isPrimary,
            string forward,
            string fullName,
            string to) : base(fullName, to, "Card expiration", "")
        {
            Recipient = recipient;
            CardNumber = cardNumber;
            // IsPrimary is the only non-string value and is false on a model built with the empty
            // constructor.
            IsPrimary = isPrimary;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string CardNumber { get; set; }

        public bool IsPrimary { get; set; }

        public string Forward { get; set; }
    }
}
