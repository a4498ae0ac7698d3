/*
 * States of an auto-save: idle, in progress, completed or failed.
 */
using Microsoft.Extensions.Logging;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Base.Frontend.Clients;

namespace Phoenix.Website.Frontend.Services;

public enum AutoSaveState
{
    None,
    Saving,
    Saved,
    Error,
}
