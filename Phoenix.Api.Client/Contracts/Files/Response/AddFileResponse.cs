/*
 * Immutable positional record whose only value is a single Path string.
 */
namespace Phoenix.Contracts.Files.Response;

public record AddFileResponse(string Path);
