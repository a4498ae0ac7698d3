/*
 * Delete request identifying the file by its path string.
 */
namespace Phoenix.Contracts.Files.Request;

public record DeleteFileRequest(string Path);
