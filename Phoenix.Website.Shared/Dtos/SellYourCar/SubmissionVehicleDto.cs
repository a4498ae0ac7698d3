/*
 * Vehicle details gathered during a submission, in five marked sections: identification and title,
 * bodywork and paint, technical data, history, and features and condition. Year, year on title,
 * make and model carry the non-whitespace check, and most other fields are free text defaulting to
 * empty. Several yes/no flags sit beside the text or amount they describe, and nothing in the
 * class keeps each pair consistent.
 */
using Phoenix.Base.Shared;
using Phoenix.Base.Shared.Attributes.Validation;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Core.Entities.Implementations.Listings.Vehicles;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SubmissionVehicleDto
{
    // 1. Vehicle Information

    public string VINOrChassisNo { get; set; } = "";
    /// <summary>
    /// Years are kept as strings, so any numeric comparison needs parsing first.
    /// </summary>
    [NotWhiteSpace] public string Year { get; set; } = "";
    [NotWhiteSpace] public string YearOnTitle { get; set; } = "";

    [NotWhiteSpace] public string Make { get; set; } = "";
    [NotWhiteSpace] public string Model { get; set; } = "";
    /// <summary>
    /// Defaults to true, unlike the other flags in this class, which start false.
    /// </summary>
    public bool IsEngineUsageActual { get; set; } = true;
    public VehicleUsage EngineUsage { get; set; }
    public bool IsTotalUsageUnknown { get; set; }
    public VehicleUsage ActualUsage { get; set; }
    public string OwnershipDocumentsInformation { get; set; } = "";
    public DriveOrientation DriveOrientation { get; set; }
    public bool IsCertificateOfTitleAvailable { get; set; }
    /// <summary>
    /// Lien details follow in LienHolderInformation, LienAmount and LienCurrencyCode; the amount
    /// stays 0 until set.
    /// </summary>
    public bool HasLien { get; set; }
    public string LienHolderInformation { get; set; } = "";
    public decimal LienAmount { get; set; }
    public CurrencyCode LienCurrencyCode { get; set; }

    public string EngineNumber { get; set; } = "";
    public string BodyNumber { get; set; } = "";

    // 2. Bodywork / Paintwork Information

    public VehicleCoachbuilderType CoachbuilderType { get; set; }
    public string Coachbuilder { get; set; } = "";
    public string BodyColor { get; set; } = "";
    public string InteriorColorAndMaterial { get; set; } = "";
    public bool IsOriginalPaint { get; set; }
    public bool IsOriginalColorCombination { get; set; }
    /// <summary>
    /// Free-text detail for the colour combination flag above.
    /// </summary>
    public string OriginalColorCombinationInformation { get; set; } = "";

    // 3. Technical Information

    public bool HasModifications { get; set; }
    public string Displacement { get; set; } = "";
    public string EngineType { get; set; } = "";
    public string InductionSystem { get; set; } = "";
    public string TransmissionType { get; set; } = "";
    public string Suspension { get; set; } = "";
    public string BrakeSystem { get; set; } = "";
    public string FuelType { get; set; } = "";

    // 4. History

    public string History { get; set; } = "";
    public string HistoryFileContents { get; set; } = "";
    public bool IsServicedRecently { get; set; }
    public string ServiceWorkInformation { get; set; } = "";
    public string TellUsMore { get; set; } = "";
    /// <summary>
    /// Detail for HasModifications, which sits in the technical section rather than beside this
    /// field.
    /// </summary>
    public string ModificationInformation { get; set; } = "";
    public List<string> AdditionalItems { get; set; } = [];
    /// <summary>
    /// Flag and list are independent; AdditionalItems can hold entries while this is false.
    /// </summary>
    public bool HasAnyAdditionalItems { get; set; }
    /// <summary>
    /// Service entries are plain strings; supporting files go in Documents as file references.
    /// </summary>
    public List<string> ServiceEntries { get; set; } = [];


    public List<FileReference> Documents { get; set; } = [];

    // 5. Features & Condition

    public List<string> Features { get; set; } = [];
    public List<string> ComfortFeatures { get; set; } = [];
    public List<string> ExteriorFeatures { get; set; } = [];
    /// <summary>
    /// Condition fields are free text, one per area, each empty until filled.
    /// </summary>
    public string BodyworkCondition { get; set; } = "";
    public string PaintworkCondition { get; set; } = "";
    public string EngineCondition { get; set; } = "";
    public string TransmissionCondition { get; set; } = "";
    public string ChassisSuspensionAndBrakesCondition { get; set; } = "";
    public string ElectricalSystemCondition { get; set; } = "";
}
