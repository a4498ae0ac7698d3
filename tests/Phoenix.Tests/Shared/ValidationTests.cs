/*
 * Checks the static rules for emails, passwords, phones, names and usernames, as well as the
 * validation attributes on the submission DTO. It also tests PropertyAccessor, which reads and
 * writes a property path taken from a lambda. The attribute tests find attributes through the
 * accessor's PropertyInfo and run each one against the whole model.
 */
using System.Linq.Expressions;
using Phoenix.Base.Shared.Attributes.Validation;
using Phoenix.Base.Shared.Reflection;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Tests.Shared;

public class ValidationUtilityTests
{
    /// <summary>
    /// An email needs an "@", a dot after it followed by at least two characters, and no spaces.
    /// </summary>
    [Theory]
    [InlineData("ann@mail.com", true)]
    [InlineData("ann.lee@mail.co.uk", true)]
    [InlineData("ann.mail.com", false)]
    [InlineData("ann@mailcom", false)]
    [InlineData("ann.lee@mail", false)]
    [InlineData("ann@mail.c", false)]
    [InlineData("ann @mail.com", false)]
    public void Email_needs_an_at_a_later_dot_and_no_spaces(string email, bool valid) =>
        Assert.Equal(valid, ValidationUtility.IsEmailValid(email));

    [Fact]
    public void Password_conditions_are_checked_one_by_one()
    {
        // The tuple holds five separate flags, and "abc" passes only the third. All five must hold
        // for IsPasswordValid, so each of the three failing inputs below misses one condition: a
        // symbol, a capital letter, or enough length.
        Assert.Equal((false, false, true, false, false), ValidationUtility.CheckPasswordConditions("abc"));
        Assert.Equal((true, true, true, true, true), ValidationUtility.CheckPasswordConditions("Abc12!"));
        Assert.True(ValidationUtility.IsPasswordValid("Abc12!"));
        Assert.False(ValidationUtility.IsPasswordValid("Abc123"));
        Assert.False(ValidationUtility.IsPasswordValid("abc12!"));
        Assert.False(ValidationUtility.IsPasswordValid("Ab1!"));
    }

    /// <summary>
    /// Spaces, brackets and hyphens are accepted as formatting. A "+" is allowed only first,
    /// letters fail, and 16 digits is too many.
    /// </summary>
    [Theory]
    [InlineData("+15551234567", true)]
    [InlineData("+1 (555) 123-4567", true)]
    [InlineData("+1555", false)]
    [InlineData("1+5551234567", false)]
    [InlineData("+1555123x567", false)]
    [InlineData("+1234567890123456", false)]
    [InlineData("", false)]
    public void Phone_number_has_7_to_15_digits_and_a_leading_plus_only(string phone, bool valid) =>
        Assert.Equal(valid, ValidationUtility.IsPhoneNumberValid(phone));

    /// <summary>
    /// Whitespace alone, punctuation alone and any digit fail, while accented letters pass.
    /// </summary>
    [Theory]
    [InlineData("Ann", true)]
    [InlineData("José-María O'Neil Jr.", true)]
    [InlineData("   ", false)]
    [InlineData("-.", false)]
    [InlineData("Ann2", false)]
    public void Name_is_letters_with_spaces_hyphens_apostrophes_and_dots(string name, bool valid) =>
        Assert.Equal(valid, ValidationUtility.IsNameValid(name));

    /// <summary>
    /// Only ASCII is accepted, so a letter with an umlaut fails, as do a space and an empty name.
    /// </summary>
    [Theory]
    [InlineData("ann_lee-9.x", true)]
    [InlineData("", false)]
    [InlineData("ann lee", false)]
    [InlineData("annä", false)]
    public void Username_is_ascii_letters_digits_dots_underscores_and_hyphens(string username, bool valid) =>
        Assert.Equal(valid, ValidationUtility.IsUsernameValid(username));
}

/// <summary>
/// The attributes on the site's form models, checked the way the forms check them (attributes of the property a PropertyAccessor names).
/// </summary>
public class ValidationAttributeTests
{
    private SaveSubmissionDto Model { get; } = new();

    /// <summary>
    /// Reads the value through the accessor on Model, then runs every ValidationAttribute on the
    /// target property, inherited ones included. Each attribute gets the value and the whole model,
    /// and its result is paired with its message.
    /// </summary>
    private List<(ValidationResult Result, string Message)> Validate(Expression<Func<object>> property)
    {
        var accessor = new PropertyAccessor(property);
        var value = accessor.GetValue(Model);
        return accessor.PropertyInfo.GetCustomAttributes(typeof(ValidationAttribute), true)
            .Cast<ValidationAttribute>()
            .Select(a => (a.Validate(value, Model), a.Message))
            .ToList();
    }

    [Fact]
    public void Contact_fields_fail_until_filled_in()
    {
        // On a fresh DTO, each contact field carries exactly one attribute, and that attribute
        // fails. Single also asserts the count of one.
        Assert.Equal(ValidationResult.False, Validate(() => Model.Submission.Contact.GivenNames).Single().Result);
        Assert.Equal(ValidationResult.False, Validate(() => Model.Submission.Contact.Email).Single().Result);
        Assert.Equal((ValidationResult.False, "Must be a valid number."), Validate(() => Model.Submission.Contact.Phone).Single());

        // Whitespace counts as not filled in.
        Model.Submission.Contact.GivenNames = "  ";
        Assert.Equal(ValidationResult.False, Validate(() => Model.Submission.Contact.GivenNames).Single().Result);

        Model.Submission.Contact.GivenNames = "Ann";
        Model.Submission.Contact.Email = "ann@mail.com";
        Model.Submission.Contact.Phone = new PhoneNumber { Prefix = "+1", Number = "5551" };
        // A passing attribute gives Undefined, not True, and a four-digit number with a prefix
        // satisfies the phone attribute.
        Assert.Equal(ValidationResult.Undefined, Validate(() => Model.Submission.Contact.GivenNames).Single().Result);
        Assert.Equal(ValidationResult.Undefined, Validate(() => Model.Submission.Contact.Email).Single().Result);
        Assert.Equal(ValidationResult.Undefined, Validate(() => Model.Submission.Contact.Phone).Single().Result);
    }
}

public class PropertyAccessorTests
{
    private SaveSubmissionDto Model { get; set; } = new();

    [Fact]
    public void Reads_and_writes_the_path_on_the_model_given()
    {
        // The accessor keeps only the path after Model. Reads and writes apply that path to
        // whichever model is passed, so the captured Model stays untouched.
        var accessor = new PropertyAccessor(() => Model.Submission.Vehicle.Make);
        var other = new SaveSubmissionDto();
        other.Submission.Vehicle.Make = "Porsche";

        Assert.Equal("Porsche", accessor.GetValue(other));
        accessor.SetValue(other, "Ferrari");
        Assert.Equal("Ferrari", other.Submission.Vehicle.Make);
        Assert.Equal("", Model.Submission.Vehicle.Make);
        Assert.Equal("Make", accessor.PropertyInfo.Name);
        // ToString gives the dotted path without the root.
        Assert.Equal("Submission.Vehicle.Make", accessor.ToString());
    }

    [Fact]
    public void Value_types_and_missing_parents()
    {
        var step = new PropertyAccessor(() => Model.Submission.Step);
        // An int property can be written and read back through the same accessor.
        step.SetValue(Model, 3);
        Assert.Equal(3, step.GetValue(Model));

        Model.Submission.Contact = null;
        // A null parent on the path makes GetValue return null instead of throwing.
        Assert.Null(new PropertyAccessor(() => Model.Submission.Contact.Email).GetValue(Model));
    }
}
