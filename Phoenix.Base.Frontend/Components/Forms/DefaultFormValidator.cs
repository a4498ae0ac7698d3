/*
 * Checks model properties against the validation attributes attached to them. It works either on
 * one property reached through a PropertyAccessor or on every public property found by reflection.
 * Both paths ask each attribute, inherited ones included, to judge the value with the whole model
 * as context. Each result other than Undefined becomes a ValidationError that carries the result,
 * keyed by the accessor's expression text or by the property name.
 */
using Phoenix.Base.Shared.Reflection;

namespace Phoenix.Base.Frontend.Components.Forms;

public class DefaultFormValidator : IFormValidator
{
	public List<ValidationError> Validate(object model, PropertyAccessor propertyAccessor)
	{
		List<ValidationError> validationErrors = new List<ValidationError>();
		
		object value = propertyAccessor.GetValue(model);

		foreach (Shared.Attributes.Validation.ValidationAttribute attribute in propertyAccessor.PropertyInfo.GetCustomAttributes(typeof(Shared.Attributes.Validation.ValidationAttribute), true))
		{
			var validationResult = attribute.Validate(value, model);

			// Undefined means the attribute gives no verdict. Any other result, not only a
			// failure, becomes an entry, so callers filter on the error's Result when they need
			// just the failures.
			if (validationResult == Shared.Attributes.Validation.ValidationResult.Undefined)
			{
				continue;
			}

			validationErrors.Add(new ValidationError(propertyAccessor.Expression.ToString(), attribute.Message, validationResult));
		}

		return validationErrors;
	}

	/// <summary>
	/// Checks every property of the model against its validation attributes.
	/// </summary>
	public List<ValidationError> Validate(object model)
	{
		List<ValidationError> validationErrors = new List<ValidationError>();

		foreach (var property in model.GetType().GetProperties())
		{
			foreach (Shared.Attributes.Validation.ValidationAttribute attribute in property.GetCustomAttributes(typeof(Shared.Attributes.Validation.ValidationAttribute), true))
			{
				var validationResult = attribute.Validate(property.GetValue(model), model);

				if (validationResult != Shared.Attributes.Validation.ValidationResult.Undefined)
				{
					validationErrors.Add(new ValidationError(property.Name, attribute.Message, validationResult));
				}
			}
		}

		return validationErrors;
	}
}
