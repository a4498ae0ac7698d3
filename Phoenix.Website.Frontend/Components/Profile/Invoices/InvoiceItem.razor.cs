/*
 * Renders one invoice as a row of two columns, each holding two ImageWithText tiles: the issue
 * date and invoice id, then the total and the paid status. Every value shown is read from the
 * Invoice parameter, which is dereferenced without a null check, so the parent must supply it.
 */
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Invoice;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Phoenix.Website.Frontend.Components.Profile.Invoices
{
	public class InvoiceItem : ComponentBase
	{
		/// <summary>
		/// Valueless attribute put on every element this component emits so that its isolated CSS
		/// selectors match them; the ImageWithText children do not receive it.
		/// </summary>
		private const string ScopeAttribute = "b-o8m53rwtqv";

		[Inject]
		protected IJSRuntime JSRuntime { get; set; }
		
		[Inject]
		protected InvoicesClient InvoicesClient { get; set; }
		
		[Inject]
		protected AlertService AlertService { get; set; }

		[Parameter]
		public InvoiceDto Invoice { get; set; } = null!;

		private bool IsBusy { get; set; }

		/// <summary>
		/// The renderer uses these fixed literal sequence numbers to diff frames between renders,
		/// so new frames need new unique numbers rather than a renumbering of existing ones.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "invoice-row");
			builder.AddAttribute(2, ScopeAttribute);

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "invoice-column");
			builder.AddAttribute(5, ScopeAttribute);
			builder.OpenComponent<ImageWithText>(6);
			builder.AddComponentParameter(7, "ClassName", "listing-price invoice");
			builder.AddComponentParameter(8, "Image", "/Assets/Icons/calendar-card.svg");
			// Formats with the current culture: abbreviated month, day without a leading zero and
			// a four-digit year, such as "Mar 3, " followed by the year.
			builder.AddComponentParameter(9, "Text", Invoice.IssueDate.ToString("MMM d, yyyy"));
			builder.AddComponentParameter(10, "SubText", "Issue Date");
			builder.CloseComponent();
			builder.AddMarkupContent(11, "\n\t\t");
			builder.OpenComponent<ImageWithText>(12);
			builder.AddComponentParameter(13, "ClassName", "listing-price invoice");
			builder.AddComponentParameter(14, "Image", "/Assets/Icons/receipt-item.svg");
			builder.AddComponentParameter(15, "Text", Invoice.Id);
			builder.AddComponentParameter(16, "SubText", "Auction Invoice");
			builder.CloseComponent();
			builder.CloseElement();

			builder.AddMarkupContent(17, "\n\t");

			builder.OpenElement(18, "div");
			builder.AddAttribute(19, "class", "invoice-column");
			builder.AddAttribute(20, ScopeAttribute);
			builder.OpenComponent<ImageWithText>(21);
			builder.AddComponentParameter(22, "ClassName", "listing-price invoice");
			builder.AddComponentParameter(23, "Image", "/Assets/Icons/wallet-money.svg");
			// Puts a literal dollar sign before the amount and fixes two decimals without group
			// separators, so 1234.5 shows as "$1234.50".
			builder.AddComponentParameter(24, "Text", $"${Invoice.TotalAmount:F2}");
			builder.AddComponentParameter(25, "SubText", "Total Amount");
			builder.CloseComponent();
			builder.AddMarkupContent(26, "\n\t\t");
			builder.OpenComponent<ImageWithText>(27);
			// All four parameters of this tile branch on IsPaid, so class, icon, label and subtext
			// switch together.
			builder.AddComponentParameter(28, "ClassName", Invoice.IsPaid ? "listing-price invoice paid" : "listing-price invoice unpaid");
			builder.AddComponentParameter(29, "Image", Invoice.IsPaid ? "/Assets/Icons/tick-square-2.svg" : "/Assets/Icons/close.svg");
			builder.AddComponentParameter(30, "Text", Invoice.IsPaid ? "Paid" : "Unpaid");
			builder.AddComponentParameter(31, "SubText", Invoice.IsPaid ? "Thank you" : "Pay up");
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}
