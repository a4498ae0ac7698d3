/*
 * Builds the reserve-met notice. The amount is formatted with its currency, the bidder username is
 * stored as given, and the forward link gains the bidder_reserve_met campaign parameters.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionReserveMetDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAuctionReserveMetDto()
        {
        }

        /// <summary>
        /// The title is used twice: in Title and in the subject, e.g. "Reserve met on Oak Desk –
        /// next bid can win". Assigning Title later does not rebuild the subject text passed here.
        /// </summary>
        public BidderAuctionReserveMetDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amount,
            CurrencyCode currency,
            string bidderUsername,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"Reserve met on {title} – next bid can win", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_reserve_met")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            Amount = ConvertPriceToString(amount, currency);
            BidderUsername = bidderUsername;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Amount { get; set; }

        public string BidderUsername { get; set; }

        public string Forward { get; set; }
    }
}
