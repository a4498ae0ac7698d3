/*
 * Rule that fails with a fixed message when ValidationUtility.IsEmailValid rejects the value's
 * text; null is checked as empty text.
 */
using Phoenix.Base.Shared.Utility;

namespace Phoenix.Base.Shared.Attributes.Validation;

public class EmailAttribute : ValidationAttribute
{
    public EmailAttribute() : base("Not a valid email.")
    {
    }

    public override ValidationResult Validate(object value, object model) =>
        ValidationUtility.IsEmailValid(value?.ToString() ?? "") ? ValidationResult.Undefined : ValidationResult.False;
}
