namespace Phoenix.Base.Shared.Attributes.Validation;

/// <summary>
/// Outcome of a validation: Undefined when the rule has nothing against the value, False when the value breaks it.
/// </summary>
public enum ValidationResult
{
    Undefined,
    False
}

/// <summary>
/// A rule on a model's property, checked by the forms.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public abstract class ValidationAttribute : Attribute
{
    protected ValidationAttribute(string message)
    {
        Message = message;
    }

    public string Message { get; }

    public abstract ValidationResult Validate(object value, object model);
}
