/*
 * Holds the vehicle part of a listing submission: identity, year, make and model, usage readings,
 * title and lien details, body and engine description, history, modifications and features. It
 * also holds per-area condition notes, service entries and documents. Strings and lists start
 * empty and both usage readings start as new VehicleUsage objects, so a new instance has no null
 * members. Booleans, decimals and enums start at their default values.
 */
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Listings.Contracts.Enums;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models;

public class ListingSubmissionVehicle
{
    public string VINOrChassisNo { get; set; } = "";

    public string Year { get; set; } = "";
    public string YearOnTitle { get; set; } = "";
    public string Make { get; set; } = "";
    public string Model { get; set; } = "";

    /// <summary>
    /// EngineUsage and ActualUsage are separate readings, each a decimal value with its own unit,
    /// so they can be in different units. A new instance has both at value 0.
    /// </summary>
    public VehicleUsage EngineUsage { get; set; } = new();

    public bool IsEngineUsageActual { get; set; }

    public bool IsTotalUsageUnknown { get; set; }

    public VehicleUsage ActualUsage { get; set; } = new();

    public DriveOrientation DriveOrientation { get; set; }

    public bool IsCertificateOfTitleAvailable { get; set; }

    public string OwnershipDocumentsInformation { get; set; } = "";

    /// <summary>
    /// Because these types are not nullable, an unset lien reads as HasLien false, amount 0 and the
    /// enum's default currency, the same as an explicit no-lien answer.
    /// </summary>
    public bool HasLien { get; set; }
    public decimal LienAmount { get; set; }
    public CurrencyCode LienCurrencyCode { get; set; }
    public string LienHolderInformation { get; set; } = "";

    public string EngineNumber { get; set; } = "";
    public string BodyNumber { get; set; } = "";
    public string Coachbuilder { get; set; } = "";
    public VehicleCoachbuilderType CoachbuilderType { get; set; }
    public string BodyColor { get; set; } = "";
    public bool IsOriginalPaint { get; set; }
    public string InteriorColorAndMaterial { get; set; } = "";
    public bool IsOriginalColorCombination { get; set; }
    public string OriginalColorCombinationInformation { get; set; } = "";

    public string Displacement { get; set; } = "";
    public string EngineType { get; set; } = "";
    public string InductionSystem { get; set; } = "";
    public string TransmissionType { get; set; } = "";
    public string Suspension { get; set; } = "";
    public string BrakeSystem { get; set; } = "";
    public string FuelType { get; set; } = "";

    public string History { get; set; } = "";
    public string HistoryFileContents { get; set; } = "";
    public string ServiceWorkInformation { get; set; } = "";
    public string TellUsMore { get; set; } = "";
    public bool HasModifications { get; set; }
    public string ModificationInformation { get; set; } = "";
    public bool HasAnyAdditionalItems { get; set; }
    /// <summary>
    /// HasAnyAdditionalItems and AdditionalItems are stored separately; the flag is not derived
    /// from whether the list has entries.
    /// </summary>
    public List<string> AdditionalItems { get; set; } = new();
    public List<string> Features { get; set; } = new();
    public List<string> ComfortFeatures { get; set; } = new();
    public List<string> ExteriorFeatures { get; set; } = new();
    public string BodyworkCondition { get; set; } = "";
    public string PaintworkCondition { get; set; } = "";
    public string EngineCondition { get; set; } = "";
    public string TransmissionCondition { get; set; } = "";
    public string ChassisSuspensionAndBrakesCondition { get; set; } = "";
    public string ElectricalSystemCondition { get; set; } = "";

    /// <summary>
    /// ServiceEntries holds plain strings, not VehicleServiceEntry objects.
    /// </summary>
    public List<string> ServiceEntries { get; set; } = new();
    public bool IsServicedRecently { get; set; }
    public List<FileReference> Documents { get; set; } = new();
}
