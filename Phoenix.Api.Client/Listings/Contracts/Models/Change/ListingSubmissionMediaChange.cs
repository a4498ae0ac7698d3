/*
 * Change payload for submitted media: image and video file references, a link string for uploaded
 * files, and a flag for scheduling professional photography. All of them are null until set.
 */
using Phoenix.Common.Types;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingSubmissionMediaChange
{
    public List<FileReference> Images { get; set; }
    public List<FileReference> Videos { get; set; }
    public string UploadedFilesUrl { get; set; }
    public bool? ScheduleProfessionalPhotography { get; set; }
}
