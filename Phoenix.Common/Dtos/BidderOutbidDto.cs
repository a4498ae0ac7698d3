/*
 * Builds the outbid notice, setting the highest bid beside the recipient's own bid. Both amounts
 * use the single currency argument and both times go through the same time helper, so the two
 * pairs display alike. The forward link gains the bidder_outbid campaign parameters.
 */
using System;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderOutbidDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderOutbidDto()
        {
        }

        /// <summary>
        /// Arguments run: highest amount, currency, highest time, then the recipient's amount and
        /// time. The two decimals and the two DateTimes match by position only, so a swap compiles
        /// and reverses the comparison shown.
        /// </summary>
        public BidderOutbidDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amountHighest,
            CurrencyCode currency,
            DateTime bidHighestTime,
            decimal amountYour,
            DateTime bidYourTime,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"You have been outbid on {title} - don't miss out, place a new bid", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_outbid")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            AmountHighest = ConvertPriceToString(amountHighest, currency);
            BidHighestTime = ConvertTimeToString(bidHighestTime);
            AmountYour = ConvertPriceToString(amountYour, currency);
            BidYourTime = ConvertTimeToString(bidYourTime);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string AmountHighest { get; set; }

        public string BidHighestTime { get; set; }

        public string AmountYour { get; set; }

        public string BidYourTime { get; set; }

        public string Forward { get; set; }
    }
}
