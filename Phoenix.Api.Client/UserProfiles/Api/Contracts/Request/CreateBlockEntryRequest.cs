/*
 * Create request wrapping a BlockEntryChange, initialized to an empty instance.
 */
using Phoenix.UserProfiles.Api.Contracts.Models.Change;

namespace Phoenix.UserProfiles.Api.Contracts.Request;

public class CreateBlockEntryRequest
{
    public BlockEntryChange Item { get; set; } = new();
}
