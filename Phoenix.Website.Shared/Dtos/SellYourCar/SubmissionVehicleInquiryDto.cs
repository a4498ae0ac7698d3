/*
 * Short seller inquiry: email, names and phone checked by validation attributes, plus a device
 * key. The person fields and their checks match SubmissionContactDto.
 */
using Phoenix.Base.Shared.Attributes.Validation;
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SubmitInquiryDto
{
    [Email]
    public string Email { get; set; } = "";

    [NotWhiteSpace]
    public string GivenNames { get; set; } = "";

    [NotWhiteSpace]
    public string LastName { get; set; } = "";

    [MinLength(6, "Must be a valid number.")]
    public PhoneNumber Phone { get; set; } = new();

    public string DeviceKey { get; set; } = "";
}
