/*
 * Request body that wraps one ActivityEntryChange for ActivityApiClient.CreateActivityEntryAsync.
 */
using Phoenix.Activity.Api.Contracts.Models.Change;

namespace Phoenix.Activity.Api.Contracts.Requests;

public class CreateActivityEntryRequest
{
    public ActivityEntryChange ActivityEntry { get; set; } = new();
}
