/*
 * Carries the new-comment notice for a bidder. The commenter's username and the comment text are
 * stored unchanged beside the image, title and tagged forward link. The base class receives the
 * title-based subject and the bidder_auction_comment campaign.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;
using Phoenix.Common.Enums;

namespace Phoenix.Common.Dtos
{
    public class BidderAuctionNewCommentDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public BidderAuctionNewCommentDto()
        {
        }

        /// <summary>
        /// usernameCurrentComment and currentComment are adjacent strings, so passing them in
        /// reverse compiles and swaps the name and the text.
        /// </summary>
        public BidderAuctionNewCommentDto(
            string recipient,
            string imageUrl,
            string title,
            string usernameCurrentComment,
            string currentComment,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"New comment on {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=bidder_auction_comment")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            UsernameCurrentComment = usernameCurrentComment;
            // The comment text is copied as given; nothing here trims, shortens or escapes it.
            CurrentComment = currentComment;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string UsernameCurrentComment { get; set; }

        public string CurrentComment { get; set; }

        public string Forward { get; set; }
    }
}
