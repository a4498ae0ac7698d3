/*
 * Supplies a Guid and the HTTP header name to carry it; each API client below passes it to
 * BaseClient.
 */
namespace Phoenix.Api.Client.Clients.Abstractions;

public interface ICorrelationIdProvider
{
    Guid GetCorrelationId();
    string HeaderName { get; }
}
