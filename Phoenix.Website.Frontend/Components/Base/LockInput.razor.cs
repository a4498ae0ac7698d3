/*
 * Renders a labelled input that switches between two states. When locked, it shows InitialValue
 * with a "Change" button; when unlocked, it shows the edited Value with a "Cancel" button.
 * FormState picks a CSS state class and the icon beside the input. The IsLocked and Value setters
 * are the path for state changes: each ignores a repeat of the current value, requests a render
 * and notifies the parent through OnLockChange or OnChange. Change unlocks the field and moves
 * focus into it through JS interop, while Cancel restores InitialValue and locks it again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Enums;
using System;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components.Base
{
	public class LockInput : ComponentBase
	{
		private bool _isLocked = false;
		private string _value = "";
		/// <summary>
		/// Refilled by the element reference capture on every render, so FocusAsync needs at least
		/// one render to have happened before it has a target.
		/// </summary>
		private ElementReference _inputElement;

		[Parameter]
		public string Label { get; set; }

		[Parameter]
		public string Id { get; set; }

		[Parameter]
		public string Icon { get; set; } = "";

		[Parameter]
		public bool IconHidden {  get; set; }

		[Parameter]
		public string ClassName { get; set; }

		[Parameter]
		public string Type { get; set; }

		[Parameter]
		public string Placeholder { get; set; }

		[Parameter]
		public string ErrorText { get; set; }

		[Parameter]
		public bool IsSuccessful { get; set; }

		[Parameter]
		public bool IsFailed { get; set; }

		[Parameter]
		public bool IsVerified { get; set; }

		[Parameter]
		public bool IsLocked
		{
			get => _isLocked;
			set
			{
				// Returning early on an unchanged value means that re-passing the same parameter
				// from the parent raises neither a render nor an OnLockChange call.
				if(value == _isLocked)
					return;

				_isLocked = value;
				StateHasChanged();
				OnLockChange.InvokeAsync(_isLocked);
			}
		}

		[Parameter]
		public string Value 
		{
			get => _value;
			set
			{
				if (value == _value)
					return;

				_value = value;
				StateHasChanged();
				OnChange.InvokeAsync(_value).AndForget();
			}
		}

		[Parameter]
		public FormState FormState { get; set; }

		[Parameter]
		public EventCallback<string> OnChange { get; set; }

		[Parameter]
		public EventCallback<bool> OnLockChange { get; set; }

		[Parameter]
		public string InitialValue { get; set; } = "";

		[Inject]
		public IJSRuntime JSRuntime { get; set; }


		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-item " + (IsLocked ? "option" : ""));

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "input-wrapper " + ClassName);

			if (Id != null)
			{
				builder.OpenElement(4, "label");
				builder.AddAttribute(5, "for", Id);
				builder.AddContent(6, Label);
				builder.CloseElement();
			}

			// Maps FormState to a modifier class; for example, Error gives "input-content failed",
			// and any unlisted state gives "input-content ".
			var stateClass = FormState switch
			{
				FormState.Success => "successful",
				FormState.Error => "failed",
				FormState.Verified => "verified",
				_ => ""
			};

			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "input-content " + stateClass);

			// Success always shows the ok icon and Error shows no icon; every other state shows
			// Icon unless it is the empty string.
			if (FormState == FormState.Success)
			{
				builder.OpenComponent<Image>(9);
				builder.AddComponentParameter(10, "ClassName", "input");
				builder.AddComponentParameter(11, "Src", "/Assets/Icons/ok.svg");
				builder.AddComponentParameter(12, "Alt", Type);
				builder.AddComponentParameter(13, "Width", "20");
				builder.AddComponentParameter(14, "Height", "20");
				builder.CloseComponent();
			}
			else if (FormState != FormState.Error && Icon != "")
			{
				builder.OpenComponent<Image>(15);
				builder.AddComponentParameter(16, "ClassName", "input");
				builder.AddComponentParameter(17, "Src", Icon);
				builder.AddComponentParameter(18, "Alt", Type);
				builder.AddComponentParameter(19, "Width", "20");
				builder.AddComponentParameter(20, "Height", "20");
				builder.CloseComponent();
			}

			builder.OpenElement(21, "input");
			builder.AddAttribute(22, "type", Type);
			builder.AddAttribute(23, "class", "form-control");
			builder.AddAttribute(24, "placeholder", Placeholder);
			builder.AddAttribute(25, "id", Id);
			// While locked, the box displays InitialValue, so text held in Value is shown only
			// after the input is unlocked.
			builder.AddAttribute(26, "value", IsLocked ? InitialValue : Value);
			builder.AddAttribute(27, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInputAsync));
			builder.AddElementReferenceCapture(28, element => _inputElement = element);
			builder.CloseElement();

			if (IsLocked)
			{
				builder.OpenComponent<Button>(29);
				builder.AddComponentParameter(30, "ClassName", "no-border");
				builder.AddComponentParameter(31, "Text", "Change");
				builder.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create(this, HandleChangeClicked));
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<Button>(33);
				builder.AddComponentParameter(34, "ClassName", "no-border");
				builder.AddComponentParameter(35, "Text", "Cancel");
				builder.AddComponentParameter(36, "OnClick", EventCallback.Factory.Create(this, HandleCancelClicked));
				builder.CloseComponent();
			}

			if (FormState == FormState.Verified)
			{
				builder.OpenComponent<ImageWithText>(37);
				builder.AddComponentParameter(38, "ClassName", "text-verified");
				builder.AddComponentParameter(39, "Text", "Verified");
				builder.CloseComponent();
			}

			if (ErrorText != null)
			{
				builder.OpenElement(40, "span");
				builder.AddContent(41, ErrorText);
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		private async Task HandleChangeClicked() 
		{
			// Resetting Value before unlocking makes the unlocked input start from InitialValue
			// rather than from any earlier edit.
			Value = InitialValue;

			IsLocked = false;
			// The short pause yields to the renderer, so the render queued by the IsLocked setter
			// can run before focus is requested.
			await Task.Delay(50);
			await FocusAsync();
		}

		private async Task HandleCancelClicked() 
		{
			// Discards edits by restoring InitialValue and then locks; each setter notifies the
			// parent only if its value actually changed.
			Value = InitialValue;
			IsLocked = true;
		}

		private async Task HandleInputAsync(ChangeEventArgs e) 
		{
			// e.Value is the raw input text; assigning it through the setter stores it and queues
			// a render before OnChange is awaited with the same text.
			Value = e.Value.ToString();
			await OnChange.InvokeAsync(Value);
		}

		public async Task FocusAsync()
		{
			// Passes the captured input element to the page's "Interop.Input.Focus" JS function.
			await JSRuntime.InvokeVoidAsync("Interop.Input.Focus", _inputElement);
		}


	}
}
