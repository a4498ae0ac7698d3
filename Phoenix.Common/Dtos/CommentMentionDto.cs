/*
 * Holds the mention notice. The commenter's username and comment are kept as given beside the
 * image, title and forward link, which gains the comment_mention campaign parameters. Its fields
 * match the bidder new-comment model; only the subject and campaign differ.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class CommentMentionDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public CommentMentionDto()
        {
        }

        /// <summary>
        /// For a title of "Oak Desk" the subject reads "You've been mentioned in a comment on the
        /// Oak Desk".
        /// </summary>
        public CommentMentionDto(
            string recipient,
            string imageUrl,
            string title,
            string usernameCurrentComment,
            string currentComment,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"You've been mentioned in a comment on the {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=comment_mention")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            UsernameCurrentComment = usernameCurrentComment;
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
