/*
 * A team member's public profile, with two helpers that build display strings from the name and
 * location fields.
 */
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Team;

public class TeamMemberDto
{
    public long Id { get; set; }
    public FileReference Photo { get; set; } = new();
    public string GivenNames { get; set; } = "";
    public string FamilyName { get; set; } = "";
    public string ExternalLink { get; set; } = "";
    public List<string> Positions { get; set; } = [];
    public string City { get; set; } = "";
    public CountryCode CountryCode { get; set; }

    /// <summary>
    /// Joins with one space and no trimming: "A" and "B" give "A B", and an empty given name leaves
    /// a leading space.
    /// </summary>
    public string GetFullName()
    {
        return GivenNames + " " + FamilyName;
    }

    /// <summary>
    /// Uses the Name of the first country entry with the same code, else the enum member's name;
    /// City "X" with entry "Y" gives "X, Y".
    /// </summary>
    public string GetFullRegion()
    {
        var country = CountryData.countryDataList.FirstOrDefault(x => x.CountryCode == CountryCode);
        return City + ", " + (country == null ? CountryCode.ToString() : country.Name);
    }
}
