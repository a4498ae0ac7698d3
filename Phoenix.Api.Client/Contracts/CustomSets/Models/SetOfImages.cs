/*
 * Custom image set holding its id, its section type and its entries, the list starting empty.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.CustomSets.Models;

public class SetOfImages
{
    public long Id { get; set; }
    public SetSectionType Type { get; set; }
    public List<SetEntry> Set { get; set; } = [];
}
