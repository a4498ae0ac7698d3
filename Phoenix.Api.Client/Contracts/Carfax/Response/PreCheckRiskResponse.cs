/*
 * Holds a single boolean risk answer in an immutable positional record.
 */
namespace Phoenix.Contracts.Carfax.Response;

public record PreCheckRiskResponse(bool IsTheVehicleAtRisk);
