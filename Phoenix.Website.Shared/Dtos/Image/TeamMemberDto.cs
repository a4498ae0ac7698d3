/*
 * Describes a team member: photo, names, external link, positions, city and country. Positions
 * starts as Array.Empty, so it is not null by default, while CountryCode falls back to its zero
 * member.
 */
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Image
{
    public class TeamMemberDto
    {
        public FileReference Photo { get; set; } = new FileReference();
        public string GivenNames { get; set; } = "";
        public string FamilyName { get; set; } = "";
        public string ExternalLink { get; set; } = "";
        public string[] Positions { get; set; } = Array.Empty<string>();
        public string City { get; set; } = "";
        public CountryCode CountryCode { get; set; }
    }
}
