/*
 * Change form of a custom set, with a nullable section type and a nullable entry list.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.CustomSets.Models.Change;

public class SetOfImagesChange
{
    public SetSectionType? Type { get; set; }
    public List<SetEntry>? Set { get; set; }
}
