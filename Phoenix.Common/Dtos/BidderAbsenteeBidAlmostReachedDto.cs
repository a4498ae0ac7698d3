/*
 * Prepares the absentee-bid-almost-reached message. The current and maximum values are both
 * formatted with the single currency passed in, and the reach percentage is turned into text. The
 * base class gets a subject built from the title and the absentee_bid campaign, which this model
 * shares with the reached message.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAbsenteeBidAlmostReachedDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAbsenteeBidAlmostReachedDto()
        {
        }

        public BidderAbsenteeBidAlmostReachedDto(
            string recipient,
            string imageUrl,
            string title,
            string forward,
            decimal currentValue,
            CurrencyCode currency,
            decimal maxValue,
            int percentageReach,
            string fullName,
            string to) : base(fullName, to, $"Absentee bid almost reached at {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=absentee_bid")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            Forward = AddUtmToUrl(forward);
            CurrentValue = ConvertPriceToString(currentValue, currency);
            MaxValue = ConvertPriceToString(maxValue, currency);
            // The integer is written with a percent sign and no bounds check, so 85 becomes "85%"
            // and 120 becomes "120%".
            PercentageReach = $"{percentageReach}%";
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Forward { get; set; }

        public string CurrentValue { get; set; }

        public string MaxValue { get; set; }

        public string PercentageReach { get; set; }
    }
}
