/*
 * Fetches the current user's invoices from api/v1/Invoices with a GET that takes no parameters, so
 * no user id is passed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Invoice;

namespace Phoenix.Website.Frontend.Clients;

public class InvoicesClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Invoices")
{
    public Task<Result<List<InvoiceDto>>> GetUserInvoicesAsync() => GetAsync<List<InvoiceDto>>("GetUserInvoices");
}
