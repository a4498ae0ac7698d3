/*
 * Holds the values for the email that tells an auction watcher the reserve was lowered. The
 * constructor sets the subject from the title, and the campaign query is appended to the forward
 * link through the base helper.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class WatcherAuctionReserveLoweredDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public WatcherAuctionReserveLoweredDto()
        {
        }
        
        public WatcherAuctionReserveLoweredDto(string recipient, string imageUrl, string title, string forward, string fullName, string to)
            : base(fullName, to, $"Reserve lowered on {title} auction", "?utm_source=sendgrid&utm_medium=email&utm_campaign=watcher_reserve_change")
        {
            Recipient = recipient;
            // ImageUrl is stored as given; GetScaledImage is not applied here.
            ImageUrl = imageUrl;
            Title = title;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public string Forward { get; set; }
    }
}
