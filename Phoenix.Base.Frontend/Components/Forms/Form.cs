/*
 * Holds the model for a group of form fields, writes field edits back into it and tracks each
 * field's validation state. It renders a div and cascades itself to its child content. Fields
 * registered through AddFormField get their change, focus, blur and Enter events hooked, and are
 * seeded with the model's current value. A change writes into the model, copies the value to other
 * fields bound to the same property, revalidates the edited field and raises OnChange. A blur runs
 * the full validation, which the injected IFormValidator performs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using System.Text.Json;

namespace Phoenix.Base.Frontend.Components.Forms;

#pragma warning disable CS8618
public class Form : ComponentBase, IForm
{
	private List<FormField> fields = new List<FormField>();

	[Parameter]
	public string ClassName { get; set; } = "";

	[Parameter]
	public EventCallback OnChange { get; set; }

	[Parameter]
	public object Model { get; set; } = new object();

	[Parameter]
	public RenderFragment ChildContent { get; set; }

	[Inject]
	protected IFormValidator FormValidator {  get; set; }

	[Inject]
	protected ILogger<Form> Logger { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "form");
		__builder.OpenComponent<CascadingValue<Form>>(2);
		__builder.AddComponentParameter(3, "Value", this);
		__builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(__builder2 =>
		{
			__builder2.AddContent(5, ChildContent);
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
	}

	#region Public

	/// <summary>
	/// Pushes the model's current value into every field that has a PropertyAccessor, so the fields
	/// show values changed in Model from outside.
	/// </summary>
	public void Apply()
	{
		foreach (FormField field in fields)
		{
			if (field.PropertyAccessor != null)
			{
				field.Apply(field.PropertyAccessor.GetValue(Model));
			}
		}
	}

	public void AddFormField(FormField formField)
	{
        formField.OnInputChangeInvoking += formField_OnInputChangeInvoking;
        formField.OnInputFocusInvoking += formField_OnInputFocusInvoking;
        formField.OnInputBlurInvoking += formField_OnInputBlurInvoking;
        formField.OnInputEnterPressed += formField_OnInputEnterPressed;
        fields.Add(formField);

		// Fields without a PropertyAccessor are still tracked and wired to events, but they get no
		// initial value.
		if (formField.PropertyAccessor != null)
		{
			formField.Apply(formField.PropertyAccessor.GetValue(Model));
		}
	}

    public void RemoveFormField(FormField formField)
    {
        formField.OnInputChangeInvoking -= formField_OnInputChangeInvoking;
        formField.OnInputFocusInvoking -= formField_OnInputFocusInvoking;
        formField.OnInputBlurInvoking -= formField_OnInputBlurInvoking;
        formField.OnInputEnterPressed -= formField_OnInputEnterPressed;
        fields.Remove(formField);
    }

	public bool Validate(FormField field)
	{
		if (field.PropertyAccessor != null)
        {
            field.ValidationErrors = FormValidator.Validate(Model, field.PropertyAccessor);

            if (field.ValidationErrors.Any())
            {
                field.ValidationState = FormValidationState.Invalid;
            }
            else
            {
                field.ValidationState = FormValidationState.Valid;
            }
        }

        // Fields without a PropertyAccessor keep whatever ValidationState they had, so they count
        // as valid unless they are already Invalid.
        return field.ValidationState != FormValidationState.Invalid;
    }

    public bool ValidateAll()
	{
		foreach (FormField field in fields)
		{
			Validate(field);
		}

		// Every field is validated before the check, so each one gets its state updated. With no
		// fields registered, All returns true.
		return fields.All(f => f.ValidationState != FormValidationState.Invalid);
    }

	#endregion

    #region Event handlers

    void formField_OnInputChangeInvoking(FormField formField, object value)
	{
		if (formField.PropertyAccessor == null)
		{
			return;
		}

        #region Set new value

        formField.PropertyAccessor.SetValue( Model, value);

        #endregion

        #region Setting other fields with same attribute

        foreach (FormField field in fields)
        {
            // Fields are matched on the text of their Property, so two inputs bound to the same
            // property show the same value after either one changes.
            if (field != formField && field.Property.ToString() == formField.Property.ToString())
            {
                field.Apply(value, isOriginal: false);
            }
        }

        #endregion

        #region Validating the field

        List<ValidationError> fieldValidationErrors = FormValidator.Validate(Model, formField.PropertyAccessor);

		// The field's errors are checked before they are replaced. A field that already shows
		// errors keeps every new result, so the list updates as the user types. A field without
		// errors picks up only results equal to False, so any other non-Undefined result appears
		// only after blur or explicit validation.
		if (formField.ValidationErrors.Any())
		{
			formField.ValidationErrors = fieldValidationErrors;
		}
		else
		{
			formField.ValidationErrors = fieldValidationErrors.Where(ve => ve.Result == Shared.Attributes.Validation.ValidationResult.False).ToList();
		}


		if (formField.ValidationErrors.Any())
		{
			formField.ValidationState = FormValidationState.Invalid;
		}
		else 
		{
			formField.ValidationState = FormValidationState.Valid;
		}

		RefreshButtons();

        #endregion

        // OnChange is not awaited, so this handler returns before the parent's callback finishes.
        OnChange.InvokeAsync().AndForget();
    }

	void formField_OnInputFocusInvoking(FormField formField)
	{

	}

	void formField_OnInputBlurInvoking(FormField formField)
    {
        if (formField.PropertyAccessor == null)
        {
            return;
        }
        // A blur runs the full Validate, which, unlike the change handler, keeps every
        // non-Undefined result.
        Validate(formField);
	}

	void formField_OnInputEnterPressed(FormField formField)
	{
		
	}

    #endregion

    #region Private

    bool AreEquivalent(object a, object b)
	{
		string aStr = JsonSerializer.Serialize(a);
        string bStr = JsonSerializer.Serialize(b);

		return aStr == bStr;
    }

    void RefreshButtons()
	{
	}

    #endregion
}
#pragma warning restore CS8618
