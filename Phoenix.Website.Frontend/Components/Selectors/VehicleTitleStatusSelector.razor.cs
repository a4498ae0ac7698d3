/*
 * Renders a dropdown without search that lists every VehicleState value by its ToFriendlyName
 * label. Clicking one stores that label in Value and passes it to the parent through OnChange.
 * Value and OnChange are the only state, and the parent gets the display string, not the enum
 * value.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Common.Data;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Shared.Enums;


namespace Phoenix.Website.Frontend.Components.Selectors
{
	public class VehicleTitleStatusSelector : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<global::Phoenix.Website.Frontend.Components.Dropdowns.SelectorDropdown>(0);
			__builder.AddComponentParameter(1, "ClassName", (object)"icon-circle");
			__builder.AddComponentParameter(2, "Id", (object)"language");
			__builder.AddComponentParameter(3, "HasSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
			// Only an exact empty string shows "Select". Any other Value, null included, is passed
			// through as the button text.
			__builder.AddComponentParameter(4, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Value == "" ? "Select" : Value));
			__builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectList>(6);
				__builder2.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					// Enum.GetValues yields the members in ascending order of their underlying
					// values, which sets the order of the items.
					foreach (var vehicleState in Enum.GetValues(typeof(VehicleState)))
					{
						__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(8);
						__builder3.AddComponentParameter(9, "Text", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((VehicleState)vehicleState).ToFriendlyName()));
						// The handler receives the label, not the enum, so the parent must map
						// text back to a VehicleState if it needs one.
						__builder3.AddComponentParameter(10, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>((Microsoft.AspNetCore.Components.EventCallback<string> )((EventCallback.Factory.Create<string>((object)this, (Func<System.Threading.Tasks.Task>)(async ()=>  { await HandleCountryCodeSelectionAsync(((VehicleState)vehicleState).ToFriendlyName()); }))))));
						__builder3.CloseComponent();
					}
				}
				));
				__builder2.CloseComponent();
			}
			));
			__builder.CloseComponent();
		}
		
		[Parameter]
		public string Value { get; set; }		
		
		[Parameter]
		public EventCallback<string> OnChange { get; set; }
		
		
		/// <summary>
		/// Value is set before OnChange runs, so the new label shows even if the parent does not
		/// bind Value.
		/// </summary>
		private async Task HandleCountryCodeSelectionAsync(string vehicleState)
		{
			Value = vehicleState;
			await OnChange.InvokeAsync(Value);
		}
	}
}
