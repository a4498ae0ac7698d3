/*
 * Holds the comment-deleted notice. The recipient, title and removed comment text are copied as
 * given, and the subject is "Deleted comment on " plus the title.
 */
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Dtos.Interfaces;

namespace Phoenix.Common.Dtos
{
    public class CommentDeletedDto : BaseTemplateModelDto, IRecipient
    {
        public CommentDeletedDto()
        {
        }

        /// <summary>
        /// No forward link or image is taken, so this model has no Forward or ImageUrl.
        /// </summary>
        public CommentDeletedDto(
            string recipient,
            string title,
            string currentComment,
            string fullName,
            string to) : base(fullName, to, $"Deleted comment on {title}", "?utm_source=sendgrid&utm_medium=email&utm_campaign=comment_deleted")
        {
            Recipient = recipient;
            Title = title;
            CurrentComment = currentComment;
        }

        public string Recipient { get; set; }

        public string Title { get; set; }

        public string CurrentComment { get; set; }
    }
}
