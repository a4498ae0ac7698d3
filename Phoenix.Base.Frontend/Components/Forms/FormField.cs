using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Base.Shared.Attributes.Validation;
using Phoenix.Base.Shared.Reflection;

namespace Phoenix.Base.Frontend.Components.Forms;

/// <summary>
/// Wraps one form input, registers itself with the cascading IForm for its whole lifetime and
/// cascades itself down to its child content so the input can attach through AddInput. It keeps the
/// first attached input only, forwards that input's change, focus, blur and Enter key events as its
/// own events, and pushes values into it. A value applied before any input attaches is kept as
/// OriginalValue and replayed when an input arrives, so the order of Apply and AddInput does not
/// matter. The change and validation states become CSS classes, and validation errors are rendered
/// below the content.
/// </summary>
public class FormField : ComponentBase, IInputParent, IDisposable
{
	private IInput?						input;
	private Expression<Func<object>>?	property;
	private FormChangeState				changeState;
	private FormValidationState			validationState;

	public event FormFieldChangeDelegate?	OnInputChangeInvoking;
	public event FormFieldDelegate?			OnInputFocusInvoking;
	public event FormFieldDelegate?			OnInputBlurInvoking;
	public event FormFieldDelegate?			OnInputEnterPressed;

	[CascadingParameter]
	public required IForm Form { get; set; }

	[Parameter]
	public EventCallback<FormChangeState> OnChangeStateChanged { get; set; }

	[Parameter]
	public EventCallback<FormValidationState> OnValidationStateChanged { get; set; }

	[Parameter]
	public Expression<Func<object>>? Property
	{
		get => property;
		set
		{
			// Expressions are compared by reference, so the PropertyAccessor is rebuilt only when
			// a different expression instance is passed in.
			if (value == property)
				return;
			property = value;
			if (property == null)
			{
				PropertyAccessor = null;
			}
			else
			{
				PropertyAccessor = new PropertyAccessor(property);
			}
		}
	}

	[Parameter]
	public string ClassName { get; set; } = "";

	[Parameter]
	public FormChangeState ChangeState
	{
		get => changeState;
		set
		{
			// Only a real change raises OnChangeStateChanged and re-renders, so passing the same
			// state again on each parent render causes no loop of notifications.
			if (value == changeState)
				return;
			changeState = value;
			OnChangeStateChanged.InvokeAsync(value);
			StateHasChanged();
		}
	}

	[Parameter]
	public FormValidationState ValidationState
	{
		get => validationState;
		set
		{
			if (value == validationState)
				return;
			validationState = value;
			OnValidationStateChanged.InvokeAsync(value);
			StateHasChanged();
		}
	}
	private List<ValidationError> validationErrors = new List<ValidationError>();

	[Parameter]
	public List<ValidationError> ValidationErrors
	{
		get => validationErrors;
		// Unlike the state setters, this one has no equality check and re-renders on every
		// assignment, even when the same list is passed again.
		set
		{
			validationErrors = value;
			StateHasChanged();
		}
	}

	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	[Parameter]
	public string? TestId { get; set; }

	public PropertyAccessor? PropertyAccessor { get; private set; }
	internal object? OriginalValue { get; set; }

	[Inject]
	protected ILogger<FormField> Logger { get; set; } = null!;

	// --- Public methods --------------------------------------------------------------------------

	public void Apply(object? value, bool isOriginal = true)
	{
		if (input is not null)
		{
			SetInputValue(value);
		}
		if (isOriginal)
		{
			OriginalValue = value;
		}
		StateHasChanged();
	}

	// --- Lifecycle -------------------------------------------------------------------------------

	protected override void OnInitialized()
	{
		Form.AddFormField(this);
	}

	public void Dispose()
	{
		Form.RemoveFormField(this);
	}

	// --- Input -----------------------------------------------------------------------------------

	public void AddInput(IInput input)
	{
		// A second input is ignored rather than replacing the first one, so one field drives
		// exactly one input.
		if (this.input is not null)
		{
			return;
		}
		this.input = input;
		// A null OriginalValue is not replayed, so the new input keeps its own default.
		if (OriginalValue is not null)
		{
			SetInputValue(OriginalValue);
		}

		input.OnChangeInvoking	+= input_OnChangeInvoking;
		input.OnFocusInvoking	+= input_OnFocusInvoking;
		input.OnBlurInvoking	+= input_OnBlurInvoking;
		input.OnKeyPressInvoking	+= input_OnKeyPressInvoking;
	}

	public void RemoveInput(IInput input)
	{
		// Only the input that is currently attached can detach itself, so a stray call from
		// another input changes nothing.
		if (this.input != input)
		{
			return;
		}
		this.input = null;

		input.OnChangeInvoking	-= input_OnChangeInvoking;
		input.OnFocusInvoking	-= input_OnFocusInvoking;
		input.OnBlurInvoking	-= input_OnBlurInvoking;
		input.OnKeyPressInvoking -= input_OnKeyPressInvoking;
	}

	private void input_OnChangeInvoking(IInput input, InputChangeEventArgs args) =>
		OnInputChangeInvoking?.Invoke(this, args.Value);

	private void input_OnFocusInvoking(IInput input) =>
		OnInputFocusInvoking?.Invoke(this);

	private void input_OnBlurInvoking(IInput input) =>
		OnInputBlurInvoking?.Invoke(this);

	/// <summary>
	/// Only the Enter key is forwarded; all other keys are dropped here.
	/// </summary>
	private void input_OnKeyPressInvoking(IInput input, InputKeyEventArgs args)
	{
		if (args.Key == "Enter")
			OnInputEnterPressed?.Invoke(this);
	}

	private void SetInputValue(object? value)
	{
		try
		{
			// The input may reject a value of the wrong type; the exception is logged with the
			// property path and not rethrown, so one bad value does not break Apply or AddInput.
			input!.ValueAsObject	= value;
		}
		catch (Exception ex)
		{
			Logger.LogError("Failed to set {PropertyPath} = {Value} due to exception:\n{Exception}",
				PropertyAccessor?.ToString(), value, ex);
		}
	}

	// --- Rendering -------------------------------------------------------------------------------

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		var classNames = new List<string> {"form-field"};
		classNames.Add(ClassName);

		// Unchanged and Undetermined add no class; any other state values that match neither
		// branch add nothing either.
		if (ChangeState != FormChangeState.Unchanged)
		{
			if (ChangeState == FormChangeState.Changed)
				classNames.Add("form-field-changed");
			else if (ChangeState == FormChangeState.Saved)
				classNames.Add("form-field-saved");
		}
		if (ValidationState != FormValidationState.Undetermined)
		{
			if (ValidationState == FormValidationState.Valid)
				classNames.Add("form-field-valid");
			else if (ValidationState == FormValidationState.Invalid)
				classNames.Add("form-field-invalid");
		}
		var className = StyleUtility.Join(classNames);
		
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", className);
		__builder.AddAttribute(2, "data-testid", TestId);
		__builder.AddAttribute(3, "b-sodbkp2zc0");
		__builder.OpenComponent<CascadingValue<FormField>>(4);
		// IsFixed makes the cascade a one-time value with no change tracking, which fits because
		// the FormField instance passed down never changes.
		__builder.AddComponentParameter(5, "IsFixed", true);
		__builder.AddComponentParameter(6, "Value", this);
		__builder.AddComponentParameter(7, "ChildContent", (RenderFragment)((__builder2) => {
			__builder2.AddContent(8, ChildContent);
		}
		));
		__builder.CloseComponent();

		foreach (var error in ValidationErrors)
		{
			__builder.OpenComponent<ValidationErrorView>(9);
			__builder.AddComponentParameter(10, "Value", error);
			__builder.CloseComponent();
		}

		__builder.CloseElement();
	}
}
