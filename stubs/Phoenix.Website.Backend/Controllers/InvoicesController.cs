// Stand-in backend: the Invoices call of the site: the invoices the platform's billing issued to the signed-in person.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.Invoice;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class InvoicesController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<List<InvoiceDto>> GetUserInvoices() =>
        CurrentUser is { } user ? Store.InvoicesOf(user.User.Id) : new UserNotSignedInException();
}
