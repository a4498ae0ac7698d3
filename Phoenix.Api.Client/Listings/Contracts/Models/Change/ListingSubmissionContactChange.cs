/*
 * Change payload for a submission's contact details. It holds the submitter's email, names, phone
 * and address, a second set of contact-person fields, and company data with a VAT-number check
 * flag.
 */
using Phoenix.Base.Contracts.Models.Change;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingSubmissionContactChange
{
    public string Email { get; set; }
    public string GivenNames { get; set; }
    public string LastName { get; set; }
    public PhoneNumber Phone { get; set; }

    public AddressChange Address { get; set; }

    /// <summary>
    /// IsContactPersonSame is sent alongside the Contact fields. Nothing here clears those fields
    /// or copies into them when the flag is true.
    /// </summary>
    public bool? IsContactPersonSame { get; set; }
    public string ContactEmail { get; set; }
    public string ContactGivenNames { get; set; }
    public string ContactLastName { get; set; }
    public PhoneNumber ContactPhone { get; set; }

    public LegalEntityType? LegalEntityType { get; set; }
    public string CompanyName { get; set; }
    public string Website { get; set; }
    public string TaxNumber { get; set; }
    public bool? IsValidVATNumber { get; set; }
}
