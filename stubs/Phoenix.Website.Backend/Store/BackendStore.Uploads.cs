// Stand-in backend: file uploads, instead of the cloud storage the real site uses. Asking for upload URLs issues a path per
// file; the browser sends the file's bytes to that path (Controllers/UploadsController.cs), which keeps them in memory and
// serves them back there.
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.StaticFiles;
using Phoenix.Base.Shared.Dtos.Upload;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    private static readonly FileExtensionContentTypeProvider ContentTypes = new();

    /// <summary>Issued paths (under "uploads/"), with the bytes once they have been sent.</summary>
    public Dictionary<string, UploadedFile> Uploads { get; } = new();

    /// <summary>A new path in the folder for each file name: where the browser sends the file and where it is read from afterwards.</summary>
    public UploadResponseDto IssueUploads(string folder, IEnumerable<string> fileNames)
    {
        lock (Sync)
        {
            var response = new UploadResponseDto();
            foreach (var fileName in fileNames)
            {
                var path = $"uploads/{folder}/{NextId()}/{Regex.Replace(Path.GetFileName(fileName), "[^A-Za-z0-9._-]", "-")}";
                var contentType = ContentTypes.TryGetContentType(path, out var type) ? type : "application/octet-stream";
                Uploads[path] = new UploadedFile(contentType, null);
                response.URLs.Add(new UploadURLDto { FileName = fileName, UploadURL = "/" + path, URL = path, ContentType = contentType });
            }
            return response;
        }
    }

    /// <summary>Keeps the bytes sent to an issued path; false for a path that was not issued.</summary>
    public bool StoreUpload(string path, byte[] bytes)
    {
        lock (Sync)
        {
            if (!Uploads.TryGetValue(path, out var file))
                return false;
            Uploads[path] = file with { Bytes = bytes };
            return true;
        }
    }

    public UploadedFile? FindUpload(string path)
    {
        lock (Sync)
            return Uploads.TryGetValue(path, out var file) && file.Bytes is not null ? file : null;
    }
}

public record UploadedFile(string ContentType, byte[]? Bytes);
