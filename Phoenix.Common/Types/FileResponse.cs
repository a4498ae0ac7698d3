/*
 * Carries a file's bytes, name and content type, each set once by the constructor and exposed
 * read-only.
 */
namespace Phoenix.Common.Types;

public class FileResponse : Abstract.IFileResponse
{
    public FileResponse(byte[] content, string fileName, string contentType)
    {
        Content = content;
        FileName = fileName;
        ContentType = contentType;
    }

    public string ContentType { get; }
    public byte[] Content { get; }
    public string FileName { get; }
}
