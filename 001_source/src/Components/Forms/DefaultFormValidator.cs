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

			if (validationResult == Shared.Attributes.Validation.ValidationResult.Undefined)
			{
				continue;
			}

			validationErrors.Add(new ValidationError(propertyAccessor.Expression.ToString(), attribute.Message, validationResult));
		}

		return validationErrors;
	}
}
