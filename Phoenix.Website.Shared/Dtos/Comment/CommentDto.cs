/*
 * Represents one comment with its replies nested as further CommentDto instances, so a thread
 * forms a tree. Per-user like and dislike flags sit beside shared thumb counts and cached author
 * details. The timestamps record creation, modification, deletion and erasure, and the last two
 * are nullable.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CommentDto
    {
        /// <summary>
        /// Each reply is itself a CommentDto, so its own Replies list can nest further; the list
        /// starts empty.
        /// </summary>
        public List<CommentDto> Replies { get; set; } = new List<CommentDto>();
        public long CommentId { get; set; }
        public bool IsReply { get; set; }
        public bool IsUserCommentAuthor { get; set; }
        public long AuthorUserProfileId { get; set; }

        public RichText Text { get; set; } = new RichText();

        public string CachedAuthorUsername { get; set; }
        public string CachedAuthorAvatarPath { get; set; }
        public bool CachedAuthorIsListingOwner { get; set; }

        public bool IsUserLiked { get; set; }
        public bool IsUserDisliked { get; set; }
        public int CachedThumbsUpCount { get; set; }
        public int CachedThumbsDownCount { get; set; }

        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime? ErasedAt { get; set; }

        public List<CommentMentionDto> Mentions { get; set; } = new List<CommentMentionDto>();
    }
}
