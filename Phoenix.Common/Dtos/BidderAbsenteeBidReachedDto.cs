/*
 * Prepares the absentee-bid-reached message, showing the absentee ceiling beside the current top
 * bid and the username holding it. Both values are formatted with the single currency argument, so
 * they must be in the same currency. The absentee_bid campaign is shared with the almost-reached
 * message.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAbsenteeBidReachedDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAbsenteeBidReachedDto()
        {
        }

        /// <summary>
        /// The two decimals, maxAbsenteeValue and then maxBidValue, differ only by position.
        /// Passing them in reverse compiles and swaps the figures shown.
        /// </summary>
        public BidderAbsenteeBidReachedDto(
            string recipient,
            string imageUrl,
            string title,
            string forward,
            decimal maxAbsenteeValue,
            CurrencyCode currency,
            decimal maxBidValue,
            string maxBidderUsername,
            string fullName,
            string to) : base(fullName, to, $"Absentee bid reached at {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=absentee_bid")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            MaxAbsenteeValue = ConvertPriceToString(maxAbsenteeValue, currency);
            MaxBidValue = ConvertPriceToString(maxBidValue, currency);
            MaxBidderUsername = maxBidderUsername;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string MaxAbsenteeValue { get; set; }

        public string MaxBidValue { get; set; }

        public string MaxBidderUsername { get; set; }

        public string Forward { get; set; }
    }
}
