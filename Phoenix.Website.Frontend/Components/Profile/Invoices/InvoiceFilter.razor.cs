/*
 * Declares the invoice filter as a Blazor component that, in this file, defines no parameters,
 * state or markup.
 */
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Settings;
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Invoices
{
	public class InvoiceFilter : ComponentBase
	{
		
	}
}
