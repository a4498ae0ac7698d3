using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.ServiceHistoryEntry;

public class ServiceHistoryEntryDto
{
    /// <summary>
    ///     Date in DateOnly because users may not be able to specify an exact date for certain service entries.
    /// </summary>
    public DateOnly Date { get; set; }

    /// <summary>
    /// The null-forgiving operator only silences the nullable warning on
    /// Localized&lt;string&gt;.Empty.
    /// </summary>
    public Localized<string> Description { get; set; } = Localized<string>.Empty!;
}
