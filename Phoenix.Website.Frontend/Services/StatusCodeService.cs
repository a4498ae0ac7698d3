using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace Phoenix.Website.Frontend.Services;

#nullable enable
/// <summary>
/// Configures status code for a pending page (e.g. 404 for not found in ASP.NET).
/// </summary>
public class StatusCodeService
{
    /// <summary>
    /// Gets the desired status code of the current page or <c>null</c> if not set.
    /// </summary>
    public int? StatusCode { get; set; }
};
