/*
 * A file given as bytes, with its content type and file name.
 */
namespace Phoenix.Common.Types.Abstract;

public interface IFileResponse
{
    string ContentType { get; }
    byte[] Content { get; }
    string FileName { get; }
}
