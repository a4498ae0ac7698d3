/*
 * Required-field rule: fails with "Required." when the value is null or its text is empty or only
 * whitespace.
 */
namespace Phoenix.Base.Shared.Attributes.Validation;

public class NotWhiteSpaceAttribute : ValidationAttribute
{
    public NotWhiteSpaceAttribute() : base("Required.")
    {
    }

    public override ValidationResult Validate(object value, object model) =>
        string.IsNullOrWhiteSpace(value?.ToString()) ? ValidationResult.False : ValidationResult.Undefined;
}
