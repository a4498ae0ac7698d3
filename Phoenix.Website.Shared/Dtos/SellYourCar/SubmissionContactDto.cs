/*
 * Seller contact details for a vehicle submission: the person, their address and legal entity
 * type, a separate contact person and company details. Email, names, phone and company name carry
 * validation attributes, while the Contact* fields are kept alongside the main ones rather than
 * replacing them.
 */
using Phoenix.Base.Shared.Attributes.Validation;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.Address;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SubmissionContactDto
{
    [Email]
    public string Email { get; set; } = "";

    [NotWhiteSpace]
    public string GivenNames { get; set; } = "";

    [NotWhiteSpace]
    public string LastName { get; set; } = "";

    /// <summary>
    /// The phone is checked against a minimum length of 6 and reports the given message when
    /// shorter.
    /// </summary>
    [MinLength(6, "Must be a valid number.")]
    public PhoneNumber Phone { get; set; } = new();

    public AddressDto Address { get; set; } = new();

    public LegalEntityType LegalEntityType { get; set; }

    /// <summary>
    /// Defaults to true, so a new instance assumes the contact person is the submitter; the
    /// Contact* fields below start empty.
    /// </summary>
    public bool IsContactPersonSame { get; set; } = true;
    public string ContactEmail { get; set; } = "";
    public string ContactGivenNames { get; set; } = "";
    public string ContactLastName { get; set; } = "";
    public PhoneNumber ContactPhone { get; set; } = new();

    [NotWhiteSpace]
    public string CompanyName { get; set; } = "";

    public string Website { get; set; } = "";
    public string TaxNumber { get; set; } = "";
    public bool IsValidVATNumber { get; set; }
}
