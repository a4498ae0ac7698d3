/*
 * Submission media: image and video file lists, a professional-photography request flag and an
 * upload URL.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SubmissionMediaDto
{
    /// <summary>
    /// jsonb column type makes Entity Framework store each list as one JSON value when this type is
    /// mapped to PostgreSQL.
    /// </summary>
    [Column(TypeName = "jsonb")]
    public List<FileReference> Images { get; set; } = [];

    [Column(TypeName = "jsonb")]
    public List<FileReference> Videos { get; set; } = [];

    public bool ScheduleProfessionalPhotography { get; set; }
    public string UploadedFilesUrl { get; set; } = "";
}
