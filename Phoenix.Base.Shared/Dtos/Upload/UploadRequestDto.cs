namespace Phoenix.Base.Shared.Dtos.Upload;

/// <summary>
/// Asks for upload URLs for files, under a key (e.g. a submission's).
/// </summary>
public class UploadRequestDto
{
    public string Key { get; set; } = "";
    public List<string> FileNames { get; set; } = new();
}
