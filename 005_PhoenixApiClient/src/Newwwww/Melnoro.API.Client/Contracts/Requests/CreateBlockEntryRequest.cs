using Melnoro.UserProfiles.Api.Contracts.Models.Change;

namespace Melnoro.UserProfiles.Api.Contracts.Request;

public class CreateBlockEntryRequest
{
    public BlockEntryChange Item { get; set; } = new();
}
