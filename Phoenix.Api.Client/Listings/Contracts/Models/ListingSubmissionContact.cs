/*
 * Submitter contact details for a listing submission, with an optional separate contact person and
 * company and tax fields.
 */
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;

public class ListingSubmissionContact
{

    public string Email { get; set; } = "";
    public string GivenNames { get; set; } = "";
    public string LastName { get; set; } = "";
    public PhoneNumber Phone { get; set; } = new();
    public Address Address { get; set; } = new();
    /// <summary>
    /// Nullable, so an unchosen entity type stays distinct from every enum value.
    /// </summary>
    public LegalEntityType? LegalEntityType { get; set; }
    public bool IsValidVATNumber { get; set; }

    /// <summary>
    /// Defaults to true; the Contact-prefixed fields below hold the separate person's details.
    /// </summary>
    public bool IsContactPersonSame { get; set; } = true;
    public string ContactEmail { get; set; } = "";
    public string ContactGivenNames { get; set; } = "";
    public string ContactLastName { get; set; } = "";
    public PhoneNumber ContactPhone { get; set; } = new();
    public string CompanyName { get; set; } = "";
    public string Website { get; set; } = "";
    public string TaxNumber { get; set; } = "";

}
