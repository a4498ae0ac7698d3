using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.Address;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

/// <summary>
/// Title and location details for a submitted vehicle.
/// </summary>
public class SubmissionOwnershipDto
{
    public string NameOnTitle { get; set; } = "";

    // User address is the address where the vehicle is located

    public AddressDto ItemAddress { get; set; } = new();
    /// <summary>
    /// Free text rather than an enum, so the listed values are not enforced here.
    /// </summary>
    public string Status { get; set; } = ""; // owned, financed

    /// <summary>
    /// Defaults to the enum's zero value. IssueStateName is free text beside it.
    /// </summary>
    public CountryCode IssueCountry { get; set; }
    public string IssueStateName { get; set; } = "";

    // Only used during submission process, not stored in db
    public List<FileReference> Documents { get; set; } = [];
}
