/*
 * Builds the email telling a seller that an auction's reserve changed. Besides the recipient,
 * image, title and processed link, it keeps the previous and new reserve, both formatted by
 * ConvertPriceToString. It also keeps a difference string that DefineDiffAmount computes locally
 * from the raw decimals.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class SellerAuctionReserveLoweredDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public SellerAuctionReserveLoweredDto()
        {
        }

        public SellerAuctionReserveLoweredDto(
            string recipient,
            string imageUrl,
            string title,
            decimal previousAmount,
            CurrencyCode currency,
            decimal newAmount,
            string forward,
            string fullName,
            string to)
            : base(
                fullName,
                to,
                $"The reserve on your {title} auction has changed",
                "?utm_source=sendgrid&utm_medium=email&utm_campaign=seller_reserve_nearly_change")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            PreviousAmount = ConvertPriceToString(previousAmount, currency);
            NewAmount = ConvertPriceToString(newAmount, currency);
            // This uses the raw decimals rather than the formatted strings above, so the
            // difference is exact before it is formatted.
            DiffAmount = DefineDiffAmount(previousAmount, newAmount, currency);
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string PreviousAmount { get; set; }

        public string NewAmount { get; set; }

        public string DiffAmount { get; set; }

        public string Forward { get; set; }

        /// <summary>
        /// Returns previous minus new, floored at zero, as a whole-number string with group
        /// separators in the current culture, followed by the upper-cased currency enum name. For
        /// example, 50000 and 45000 give 5000, shown as "5,000" under an English culture, while
        /// 40000 and 45000 give -5000, which is clamped to 0.
        /// </summary>
        private string DefineDiffAmount(decimal previousAmount, decimal newAmount, CurrencyCode currency)
        {
            var diff = previousAmount - newAmount;
            if (diff < 0)
            {
                diff = 0;
            }

            return $"{diff:N0} {currency.ToString().ToUpper()}";
        }
    }
}
