using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;


public class ListingSubmissionMedia
{
    /// <summary>
    /// Plain file references only; ordering, alt text and dimensions exist only on ListingImage.
    /// </summary>
    public List<FileReference> Images { get; set; } = new();
    public List<FileReference> Videos { get; set; } = new();
    public bool ScheduleProfessionalPhotography { get; set; }
    /// <summary>
    /// Set when the submitter provided a pre-existing set of photos in a remote folder hosted on a service like NAS, Google Drive, Dropbox, etc
    /// </summary>
    public string UploadedFilesUrl { get; set; } = "";
}
