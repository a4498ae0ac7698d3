/*
 * Holds the reply notice, pairing the original comment and its author with the reply and its
 * author so both can be shown. All strings are copied unchanged except forward, which gains the
 * comment_reply campaign parameters.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class CommentReplyDto : BaseTemplateModelDto, IRecipient, IImageUrl
    {
        public CommentReplyDto()
        {
        }

        /// <summary>
        /// username and mainComment describe the original comment; usernameCurrentComment and
        /// currentComment describe the reply. All four are strings matched by position, so a
        /// swapped pair compiles and shows the wrong text.
        /// </summary>
        public CommentReplyDto(
            string recipient,
            string imageUrl,
            string title,
            string username,
            string mainComment,
            string usernameCurrentComment,
            string currentComment,
            string forward,
            string fullName,
            string to) : base(fullName, to, $"You have a reply to your comment on the {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=comment_reply")
        {
            Recipient = recipient;
            ImageUrl = imageUrl;
            Title = title;
            Username = username;
            MainComment = mainComment;
            UsernameCurrentComment = usernameCurrentComment;
            CurrentComment = currentComment;
            Forward = AddUtmToUrl(forward);
        }

        public string Recipient { get; set; }

        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Username { get; set; }

        public string MainComment { get; set; }

        public string UsernameCurrentComment { get; set; }

        public string CurrentComment { get; set; }

        public string Forward { get; set; }
    }
}
