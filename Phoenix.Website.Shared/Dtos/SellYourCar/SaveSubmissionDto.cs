/*
 * Pairs a submission's full contents with the key it is saved under.
 */
namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SaveSubmissionDto
{
    public string SubmissionKey { get; set; } = "";
    public SubmissionDto Submission { get; set; } = new();
}
