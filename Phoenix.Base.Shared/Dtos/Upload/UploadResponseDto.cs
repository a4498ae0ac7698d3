namespace Phoenix.Base.Shared.Dtos.Upload;

public class UploadResponseDto
{
    public List<UploadURLDto> URLs { get; set; } = new();
}

/// <summary>
/// Where one file is uploaded (UploadURL, sent with ContentType) and where it is read from afterwards (URL).
/// </summary>
public class UploadURLDto
{
    public string FileName { get; set; } = "";
    public string UploadURL { get; set; } = "";
    public string URL { get; set; } = "";
    public string ContentType { get; set; } = "";
}
