/*
 * Submission plans with implicit values: Standard 0, Lux 1, OMG 2.
 */
namespace Phoenix.Listings.Contracts.Models;

public enum ListingSubmissionPlan
{
    Standard,
    Lux,
    OMG
}
