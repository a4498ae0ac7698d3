/*
 * Declares only parameters a parent sets: the Tipe and Number strings, four independent bid-state
 * flags that nothing here keeps mutually exclusive, and the SelerImage, SelerName and SelerText
 * strings.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Listings
{
	public class BidTip : ComponentBase
	{
		[Parameter]
		public string Tipe { get; set; }
		[Parameter]
		public string Number { get; set; }
		[Parameter]
		public bool IsCurrentyBid { get; set; }
		[Parameter]
		public bool IsActiveBids { get; set; }
		[Parameter]
		public bool IsEndedBids { get; set; }
		[Parameter]
		public bool IsHighestBid { get; set; }
		[Parameter]
		public string SelerImage { get; set; }
		[Parameter]
		public string SelerName { get; set; }
		[Parameter]
		public string SelerText { get; set; }
	}
}
