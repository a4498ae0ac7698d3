/*
 * Mirrors CreateReviewRequest with every field nullable, so a caller can leave any value unset as
 * null.
 */
namespace Phoenix.Contracts.Review.Request;

public record UpdateReviewRequest(
    long? ReviewerUserProfileId,
    long? SellerUserProfileId,
    int? Rating,
    string? Text,
    string? CachedAuthorName,
    string? CachedAuthorUsername,
    string? CachedAuthorAvatarPath,
    string? CachedAuthorLocation,
    bool? IsApproved);
