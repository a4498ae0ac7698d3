namespace Phoenix.Base.Shared.Attributes.Validation;

/// <summary>
/// The value's text (ToString, e.g. a phone number's prefix and number) has at least <see cref="Length"/> characters.
/// </summary>
public class MinLengthAttribute : ValidationAttribute
{
    public MinLengthAttribute(int length, string message) : base(message)
    {
        Length = length;
    }

    public int Length { get; }

    public override ValidationResult Validate(object value, object model) =>
        (value?.ToString() ?? "").Length >= Length ? ValidationResult.Undefined : ValidationResult.False;
}
