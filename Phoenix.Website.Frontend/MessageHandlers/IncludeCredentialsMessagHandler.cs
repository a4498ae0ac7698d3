/*
 * Makes each outgoing HttpClient request in the browser include credentials, so cookies travel
 * with the request. The handler sets that option on the request and then passes it down the
 * handler chain.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.MessageHandlers;

public class IncludeCredentialsMessagHandler : DelegatingHandler
{
  protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
  {
    request.SetBrowserRequestCredentials(BrowserRequestCredentials.Include);
    return base.SendAsync(request, cancellationToken);
  }
}
