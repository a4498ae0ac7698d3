/*
 * Exercises the generic form components under bUnit: a Form bound to a DTO wraps FormField
 * elements, each tying one model property to an input component. The tests check that validation
 * shows and clears messages on blur and typing, and that typed text is written back into the bound
 * model. They also check that distance and integer inputs format numbers in the current culture
 * and parse typed text back. Two tests set the current culture to invariant first, because the
 * expected strings use comma grouping and a period decimal point.
 */
using System.Globalization;
using System.Linq.Expressions;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Shared;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Tests.BaseFrontend;

public class FormAndInputTests : FrontendTestContext
{
    /// <summary>
    /// Builds a FormField around an input of type TInput for the property given by the lambda. The
    /// inner TInput is opened with no parameters of its own, so the test relies on the enclosing
    /// FormField and Form to bind it to the model property. Sequence numbers 0 to 3 are fixed per
    /// call site, as the render tree builder expects.
    /// </summary>
    private static RenderFragment Field<TInput>(Expression<Func<object>> property, string testId) where TInput : IComponent => b =>
    {
        b.OpenComponent<FormField>(0);
        b.AddComponentParameter(1, nameof(FormField.Property), property);
        b.AddComponentParameter(2, nameof(FormField.TestId), testId);
        b.AddComponentParameter(3, nameof(FormField.ChildContent), (RenderFragment)(i =>
        {
            i.OpenComponent<TInput>(0);
            i.CloseComponent();
        }));
        b.CloseComponent();
    };

    [Fact]
    public async Task Form_refuses_empty_required_fields_shows_their_messages_and_takes_what_is_typed()
    {
        // Starts from an empty contact DTO, so both fields on the form begin empty and fail their
        // rules.
        var model = new SubmissionContactDto();
        var form = Render<Form>(p => p
            .Add(f => f.Model, model)
            .Add(f => f.ChildContent, b =>
            {
                b.AddContent(0, Field<TextInput>(() => model.GivenNames, "given-names"));
                b.AddContent(1, Field<EmailInput>(() => model.Email, "email"));
            }));

        // Leaving the empty required field refuses it
        form.Find("[data-testid=given-names] input").Blur();
        // A blur on the empty required input is enough to mark the field invalid before any
        // whole-form validation.
        Assert.Contains("form-field-invalid", form.Find("[data-testid=given-names]").ClassName);
        Assert.Equal("Required.", form.Find("[data-testid=given-names] .validation-error-view").TextContent);

        // Typing writes straight into the model and clears the field's message, with no submit in
        // between.
        form.Find("[data-testid=given-names] input").Input("Ann");
        Assert.Equal("Ann", model.GivenNames);
        Assert.Contains("form-field-valid", form.Find("[data-testid=given-names]").ClassName);
        Assert.Empty(form.FindAll("[data-testid=given-names] .validation-error-view"));

        // Validating the whole form checks the field not yet touched
        Assert.False(await form.InvokeAsync(() => form.Instance.ValidateAll()));
        Assert.Equal("Not a valid email.", form.Find("[data-testid=email] .validation-error-view").TextContent);

        form.Find("[data-testid=email] input").Input("ann@mail.com");
        Assert.Equal("ann@mail.com", model.Email);
        // Once both visible fields hold valid values the whole form passes, even though the DTO
        // has other empty properties not on this form.
        Assert.True(await form.InvokeAsync(() => form.Instance.ValidateAll()));

        // The validator also checks a model as a whole: the fields not on this form are still empty
        Assert.Equal(["LastName", "CompanyName"],
            new DefaultFormValidator().Validate(model).Select(e => e.MemberPath).Where(p => p != "Phone"));
    }

    [Fact]
    public void Distance_input_shows_the_model_value_and_writes_back_the_typed_number_and_the_picked_unit()
    {
        // Without the invariant culture the expected "1,500" and "123,456.5" would depend on the
        // machine's regional settings.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        var model = new SubmissionVehicleDto { ActualUsage = new VehicleUsage(1500m, VehicleUsageUnit.Km) };
        var form = Render<Form>(p => p
            .Add(f => f.Model, model)
            .Add(f => f.ChildContent, Field<DistanceInput>(() => model.ActualUsage, "usage")));

        // The stored 1500m is shown with a thousands separator and no decimal part.
        Assert.Equal("1,500", form.Find("[data-testid=usage] input").GetAttribute("value"));

        // The model receives the parsed value while typing; the grouped display form appears only
        // after the blur below.
        form.Find("[data-testid=usage] input").Input("123456.5");
        Assert.Equal(123456.5m, model.ActualUsage.Value);
        form.Find("[data-testid=usage] input").Blur();
        Assert.Equal("123,456.5", form.Find("[data-testid=usage] input").GetAttribute("value"));

        // Picking the miles option changes only the unit; the number stays 123456.5 with no
        // conversion from kilometres.
        form.Find("[data-testid=option-mi-for-mileage]").Click();
        Assert.Equal(VehicleUsageUnit.Mi, model.ActualUsage.Unit);
        Assert.Equal(123456.5m, model.ActualUsage.Value);
    }

    [Fact]
    public void Radio_groups_add_the_class_name_they_are_given()
    {
        // Two RadioGroup components from different namespaces are expected to render the same
        // outer class list, "radio-container" followed by the given class.
        var group = Render<Phoenix.Base.Frontend.Components.Toggles.RadioGroup>(p => p.Add(g => g.ClassName, "units"));
        var siteGroup = Render<Phoenix.Website.Frontend.Components.Base.RadioGroup>(p => p.Add(g => g.ClassName, "units"));
        Assert.Equal(("radio-container units", "radio-container units"), (group.Find("div").ClassName, siteGroup.Find("div").ClassName));
    }

    [Fact]
    public void Integer_input_groups_thousands_as_typed_and_ignores_what_is_not_a_number()
    {
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        var changes = new List<int>();
        // Collects every value the input reports through OnChange, so the test can see which
        // inputs were accepted.
        var input = Render<IntegerInput>(p => p.Add(i => i.OnChange, (InputChangeEventArgs<int> args) => changes.Add(args.Value)));

        // The typed digits are regrouped at once: "12345" becomes "12,345" in the value attribute.
        input.Find("input").Input("12345");
        Assert.Equal("12,345", input.Find("input").GetAttribute("value"));

        // "12,345x" does not parse as a number, so no change is raised: the list still holds only
        // the first 12345 and Value keeps it.
        input.Find("input").Input("12,345x");
        Assert.Equal([12345], changes);
        Assert.Equal(12345, input.Instance.Value);
    }
}
