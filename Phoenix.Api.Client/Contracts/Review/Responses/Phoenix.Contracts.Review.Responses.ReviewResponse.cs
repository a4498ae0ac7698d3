/*
 * Review response type declared as a record with no properties of its own.
 */
namespace Phoenix.Contracts.Review.Responses;

public record ReviewResponse;
