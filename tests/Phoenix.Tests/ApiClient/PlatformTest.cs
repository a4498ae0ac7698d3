/*
 * Base for the API client tests: each instance starts its own WebApplicationFactory over the
 * platform app whose entry type is Store. The clients it builds get HttpClients that point into
 * that in-memory server. Store is resolved from the app's services so tests can inspect state
 * directly, and Dispose shuts the host down after each test.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Common.Search.Extensions;
using Phoenix.Platform.Api;

namespace Phoenix.Tests.ApiClient;

/// <summary>Each test gets the platform API stand-in hosted in-process, fresh, and builds the real clients on it.</summary>
public abstract class PlatformTest : IDisposable
{
    private readonly WebApplicationFactory<Store> _platform = new();

    protected Store Store => _platform.Services.GetRequiredService<Store>();

    /// <summary>
    /// Client types are built by reflection with the constructor arguments (HttpClient, logger,
    /// correlation id provider). A client type without that constructor fails at runtime.
    /// </summary>
    protected T Client<T>() =>
        (T)Activator.CreateInstance(typeof(T), _platform.CreateClient(), NullLogger<T>.Instance, new CorrelationIdProvider())!;

    /// <summary>
    /// The value is turned into text by interpolation, so true becomes "True" and 2 becomes "2".
    /// </summary>
    protected static Filter Is(string property, object value) => new() { PropertyPath = property, Operation = FilterOperation.Equal, Value = $"{value}" };

    public void Dispose() => _platform.Dispose();
}

public class CorrelationIdProvider : ICorrelationIdProvider
{
    /// <summary>
    /// Created once, so GetCorrelationId returns the same Guid for the provider's whole lifetime.
    /// </summary>
    public Guid Id { get; } = Guid.NewGuid();
    public string HeaderName => "X-Correlation-ID";
    public Guid GetCorrelationId() => Id;
}
