/*
 * Vehicle description: brand and model, registration date and mileage, colours, technical data,
 * feature titles, VIN and state. FeatureDto wraps a single feature title.
 */
using Phoenix.Common;
using Phoenix.Website.Shared.Dtos.Brand;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Shared.Dtos.Vehicle;

public class FeatureDto
{
    public string Title { get; set; } = "";
}

public class VehicleDto
{
    public BrandDto Brand { get; set; } = new();

    public BrandModelDto Model { get; set; } = new();
    public DateOnly RegistrationDate { get; set; }
    public int Mileage { get; set; }

    public VehicleColor ExteriorColor { get; set; } = new();
    public VehicleColor InteriorColor { get; set; } = new();

    // Technical information

    public string Engine { get; set; } = "";
    /// <summary>
    /// Year is a plain int kept apart from RegistrationDate; nothing here keeps the two in step.
    /// </summary>
    public int Year { get; set; }
    /// <summary>
    /// Body type, drivetrain, fuel and state start as Unspecified; Transmission has no initialiser,
    /// so it starts at the enum's zero value.
    /// </summary>
    public VehicleBodyType BodyType { get; set; } = VehicleBodyType.Unspecified;
    public VehicleTransmission Transmission { get; set; }
    public VehicleDrivetrain Drivetrain { get; set; } = VehicleDrivetrain.Unspecified;
    public VehicleFuel Fuel { get; set; } = VehicleFuel.Unspecified;
    public int PowerHp { get; set; }

    public List<FeatureDto> Features { get; set; } = [];
    public string VIN { get; set; } = "";
    public VehicleState State { get; set; } = VehicleState.Unspecified;
}
