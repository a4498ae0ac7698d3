/*
 * Positional record whose fields mirror the editable comment fields; its value-type fields are
 * nullable, so each one can be left unset on its own.
 */
#pragma warning disable 1591

#pragma warning disable CS8669

namespace Phoenix.Contracts.Comment.Request
{
    using Phoenix.Common.Types;

    public record PatchCommentRequest(
        long? ListingId,
        long? AuthorUserProfileId,
        long? ReplyToCommentId,
        string CachedAuthorName,
        string CachedAuthorUsername,
        string CachedAuthorAvatarPath,
        bool? CachedAuthorIsListingOwner,
        RichText Text,
        long? ErasedByUserProfileId)
    {
    }
}
