/*
 * Renders a button with an optional 20×20 leading image, a text span and, while busy, three-dot
 * loader markup; clicks go to OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace Phoenix.Website.Frontend.Components.Base
{
	public class SignInButton : ComponentBase
	{
		[Parameter]
		public EventCallback OnClick { get; set; }

		[Parameter]
		public string Text { get; set; }

		/// <summary>
		/// Defaulting to "button" keeps the element from submitting an enclosing form, since
		/// "submit" is the HTML default type.
		/// </summary>
		[Parameter]
		public string Type { get; set; } = "button";

		[Parameter]
		public bool IsDisabled { get; set; }

		[Parameter]
		public bool IsBusy { get; set; }

		[Parameter]
		public string Image { get; set; }

		[Parameter]
		public string ClassName {  get; set; }

		[Parameter]
		public string TestId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "button");
			builder.AddAttribute(1, "data-testid", TestId);
			// Blazor omits the disabled attribute when IsDisabled is false.
			builder.AddAttribute(2, "disabled", IsDisabled);
			builder.AddAttribute(3, "type", Type);
			// Example: IsBusy true, ClassName "wide" and IsDisabled false give "base-button busy
			// wide "; a null ClassName leaves only the surrounding spaces.
			builder.AddAttribute(4, "class", "base-button " + (IsBusy ? "busy" : "") + " " + ClassName + " " + (IsDisabled ? "inactive" : ""));
			builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));

			if (!string.IsNullOrWhiteSpace(this.Image))
			{
				builder.OpenComponent<Image>(6);
				builder.AddComponentParameter(7, "Src", this.Image);
				builder.AddComponentParameter(8, "Alt", "Button image");
				builder.AddComponentParameter(9, "Width", "20");
				builder.AddComponentParameter(10, "Height", "20");
				builder.CloseComponent();
			}

			builder.OpenElement(11, "span");
			builder.AddContent(12, Text);
			builder.CloseElement();

			// The busy state only adds the loader; it neither disables the button nor detaches
			// OnClick.
			if (IsBusy)
				builder.AddMarkupContent(13, "<div class=\"bouncing-loader\"><div></div>\n\t\t\t<div></div>\n\t\t\t<div></div></div>");

			builder.CloseElement();
		}
	}
}
