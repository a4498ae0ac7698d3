/*
 * Renders Count single-character BoxInput boxes (six by default) that act as one code field. Each
 * box reports itself into Inputs, and focus events set currentIndex into that list. Typing,
 * Backspace and paste edit the box at that index, rebuild Value by joining all boxes and pass it
 * to OnChange. The element references are handed once to a JS initializer, and the parent can
 * request a reset through IsClearInputs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components.Base
{
	public class MultipleInput : ComponentBase
	{
		[Parameter]
		public int Count { get; set; } = 6;

		[Inject]
		private IJSRuntime JSRuntime { get; set; }


		[Parameter]
		public string Value { get; set; } = "";

		[Parameter]
		public string ClassName { get; set; }

		[Parameter]
		public string TestId {  get; set; }

		[Parameter]
		public EventCallback OnLastInput { get; set; }

		[Parameter]
		public bool IsClearInputs { get; set; }

		[Parameter]
		public EventCallback<bool> OnInputsCleared { get; set; }

		[Parameter]
		public EventCallback<string> OnChange { get; set; }

		/// <summary>
		/// Both currentIndex and the focus index address this list, which is filled in the order
		/// the boxes call OnElementCreated.
		/// </summary>
		private List<(BoxInput, ElementReference)> Inputs { get; set; } = new List<(BoxInput, ElementReference)>();

		private int currentIndex;


		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "multiple-input-wrapper " + ClassName);
			builder.AddAttribute(2, "data-testid", TestId);

			builder.OpenElement(3, "form");
			builder.AddAttribute(4, "class", "form-grid");

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "input-container");

			for (int i = 0; i < Count; i++)
			{
				// The copy matters because the for-loop variable is shared, so capturing i
				// directly would give every OnFocus handler the final value Count.
				int index = i;
				builder.OpenComponent<BoxInput>(7);
				builder.AddComponentParameter(8, "OnElementCreated", EventCallback.Factory.Create<(BoxInput, ElementReference)>(this, OnInputCreated));
				builder.AddComponentParameter(9, "OnFocus", EventCallback.Factory.Create(this, () => HandleFocus(index)));
				builder.AddComponentParameter(10, "OnPaste", EventCallback.Factory.Create<string>(this, HandlePasteAsync));
				builder.AddComponentParameter(11, "OnChange", EventCallback.Factory.Create<string>(this, OnChangeAsync));
				builder.CloseComponent();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			// Clearing runs during render: every box is emptied, the first box is focused and
			// false is sent back so the parent can reset the flag.
			if (IsClearInputs)
			{
				for (int i = 0; i < Inputs.Count; i++)
					Inputs[i].Item1.Value = "";

				if (Inputs.Count > 0)
					Inputs[0].Item2.FocusAsync();

				OnInputsCleared.InvokeAsync(false);
			}
		}

		bool initedInput = false;
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			// Skips the first render and then runs only once, passing every element reference
			// collected so far to "Interop.MultipleInput.Initialize".
			if (firstRender || initedInput)
				return;

			initedInput = true;
			await JSRuntime.InvokeVoidAsync("Interop.MultipleInput.Initialize", Inputs.Select(i => i.Item2).ToArray());
		}

		private void OnInputCreated((BoxInput, ElementReference) element) 
		{
			Inputs.Add(element);
			if (Inputs.Count == 1)					//	Automaticly placing the focus in the first field to make it easier for the user.
				element.Item2.FocusAsync();
		}

		private void HandleFocus(int focusedIndex)
		{
			currentIndex = focusedIndex;
			StateHasChanged();
		}

		private async Task OnChangeAsync(string value)
		{
			await HandleInput(value);

			await Inputs[currentIndex].Item2.FocusAsync();

			if (currentIndex == Count - 1 && !string.IsNullOrWhiteSpace(Inputs[currentIndex].Item1.Value))
				await OnLastInput.InvokeAsync();

			StateHasChanged();
		}

		private async Task HandlePasteAsync(string value)
		{
			int i = currentIndex;
			// Trace with six boxes, currentIndex 0 and pasted "ABCDEFG": j starts at 1, so boxes
			// 0–5 receive B–G, i ends at 6 and focus goes to the last box. Pasting into the last
			// box starts from the first character instead.
			int j = currentIndex == Inputs.Count - 1 ? 0 : 1;
			for (; j < value.Length && i < Inputs.Count; i++, j++)
				Inputs[i].Item1.Value = value[j].ToString().ToUpper();

			UpdateInternalValue();
			await OnChange.InvokeAsync(Value);

			if (i < Inputs.Count)
				await Inputs[i].Item2.FocusAsync();
			else
				await Inputs[^1].Item2.FocusAsync();

			StateHasChanged();
		}

		private void UpdateInternalValue()
		{
			Value = string.Join("", Inputs.Select(input => input.Item1.Value));
		}


		private async Task HandleInput(string value) 
		{
			var valueToUpper = value.ToUpper();

			// Backspace clears the current box and steps back one place, clamped at 0. On a filled
			// last box it only clears and stays put. Any other input is uppercased, stored, and
			// advances one place, clamped at the last box.
			if (value == "Backspace")
			{
				// Special case for the last input.
				if (currentIndex == Inputs.Count - 1 && !string.IsNullOrWhiteSpace(Inputs[currentIndex].Item1.Value))
				{
					Inputs[currentIndex].Item1.Value = "";
				}
				else
				{
					Inputs[currentIndex].Item1.Value = "";
					currentIndex--;
					currentIndex = int.Max(0, currentIndex);
				}
			}
			else 
			{
				Inputs[currentIndex].Item1.Value = valueToUpper;
				currentIndex++;
				currentIndex = int.Min(Inputs.Count - 1, currentIndex);
			}

			UpdateInternalValue();
			await OnChange.InvokeAsync(Value);
		}
	}
}
