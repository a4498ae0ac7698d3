/*
 * Carries a failed-hold notice for a bidder. The amount and currency are merged into one formatted
 * string, the error text is stored as given, and the forward link passes through AddUtmToUrl.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidFailureDto : BaseTemplateModelDto, IRecipient
    {
        public BidFailureDto()
        {
        }

        /// <summary>
        /// The subject wording and the bid_failed campaign are identical to BidFailureSystemDto, so
        /// a change meant for both must be made in both.
        /// </summary>
        public BidFailureDto(
            string recipient,
            string title,
            decimal amount,
            CurrencyCode currency,
            string error,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Failed to hold amount on {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bid_failed")
        {
            Recipient = recipient;
            Title = title;
            Amount = ConvertPriceToString(amount, currency);
            Error = error;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string Amount { get; set; }

        public string Error { get; set; }

        public string Forward { get; set; }
    }
}
