/*
 * Carries the full detail of a failed hold: the bidder's email, the message, the content and the
 * attempt time. It uses the same subject and bid_failed campaign as the bidder-facing failure
 * model. The amount and attempt time become formatted strings, and forward gains the campaign
 * parameters.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidFailureSystemDto : BaseTemplateModelDto, IRecipient
    {
        public BidFailureSystemDto()
        {
        }

        /// <summary>
        /// All twelve parameters are positional. Title, message and content are adjacent strings,
        /// as are amountSubscription, fullName and to, so a swapped argument compiles without
        /// error.
        /// </summary>
        public BidFailureSystemDto(
            string recipient,
            string title,
            string message,
            string content,
            string bidderEmail,
            decimal amount,
            CurrencyCode currency,
            DateTime attemptedTimeBid,
            string forward,
            string amountSubscription,
            string fullName,
            string to) : base(fullName, to, $"Failed to hold amount on {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bid_failed")
        {
            Recipient = recipient;
            Title = title;
            Message = message;
            Content = content;
            BidderEmail = bidderEmail;
            Amount = ConvertPriceToString(amount, currency);
            AttemptedTimeBid = ConvertTimeToString(attemptedTimeBid);
            Forward = AddUtmToUrl(forward);
            // Unlike Amount, AmountSubscription is taken as ready-made text and gets no currency
            // formatting.
            AmountSubscription = amountSubscription;
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string Content { get; set; }

        public string BidderEmail { get; set; }

        public string Amount { get; set; }

        public string AttemptedTimeBid { get; set; }

        public string Forward { get; set; }

        public string AmountSubscription { get; set; }
    }
}
