/*
 * Describes the email telling a seller that bidding is close to the reserve. The constructor takes
 * the current bid, its bidder and the reserve, with one currency for both amounts. It formats the
 * two amounts through base helpers and stores them as strings alongside the recipient, image,
 * title and processed link.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionReserveAlmostMetDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public SellerAuctionReserveAlmostMetDto()
        {
        }

        public SellerAuctionReserveAlmostMetDto(
            string recipient,
            string imageUrl,
            string title,
            decimal amount,
            CurrencyCode currency,
            string bidderUsername,
            decimal reserveAmount,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"Reserve almost met on your {title} auction",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_reserve_nearly_met")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            // Nothing here compares amount with reserveAmount, so the object holds whatever pair
            // of values it is given, in whatever relation they stand.
            Amount = ConvertPriceToString(amount, currency);
            BidderUsername = bidderUsername;
            ReserveAmount = ConvertReservePriceToString(reserveAmount, currency);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Amount { get; set; }

        public string BidderUsername { get; set; }

        public string ReserveAmount { get; set; }

        public string Forward { get; set; }
    }
}
