/*
 * Renders the social-media sign-up form: a card naming the linked account, a phone input with a
 * country-code selector, a username input, a tip, two agreement checkboxes and a Create account
 * button, followed by an alert bar. No input or checkbox is bound to state here, so nothing the
 * user enters is read back by this component. Its one action is the Create account button, which
 * raises the parent's OpenSindUpSocialMediaVerify callback. The alert bar renders from AlertType
 * and AlertMessage, which ShowAlert and HideAlert set before forcing a rerender.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Selectors;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using System;
using System.Linq;
namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public class SignUpSocialMediaStep : ComponentBase
{
    [Parameter] public EventCallback SignUp { get; set; }
    [Parameter] public EventCallback OpenSindUpSocialMediaVerify { get; set; }

    /// <summary>
    /// Holds the enum's default value until ShowAlert sets it.
    /// </summary>
    private AlertType AlertType { get; set; }
    private string AlertMessage { get; set; } = "";

    /// <summary>
    /// Each call carries a fixed sequence number for Blazor's diffing. The numbers inside the
    /// ChildContent lambdas belong to those fragments' own builders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h2 b-gxw8qzuukb>Sign up</h2>\n");
        builder.AddMarkupContent(1, "<p b-gxw8qzuukb>Register new account to watch auctions, bid or sell a car.</p>\n\n");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "sign-up-container");
        builder.AddAttribute(4, "b-gxw8qzuukb");

        builder.OpenElement(5, "form");
        builder.AddAttribute(6, "b-gxw8qzuukb");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "form-grid m-0");
        builder.AddAttribute(9, "b-gxw8qzuukb");

        // signed-in account
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "form-item");
        builder.AddAttribute(12, "b-gxw8qzuukb");
        builder.AddMarkupContent(13, "<span b-gxw8qzuukb>You are signed in with:</span>\n                ");
        builder.OpenComponent<ImageWithText>(14);
        builder.AddComponentParameter(15, "ClassName", "input");
        // The account card shows a fixed icon and fixed text, not data from the account that is
        // signed in.
        builder.AddComponentParameter(16, "Image", "/Assets/Icons/Social/google.svg");
        builder.AddComponentParameter(17, "Text", "jane.doe@mail.example");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(18, "\n            ");

        // phone
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "form-item");
        builder.AddAttribute(21, "b-gxw8qzuukb");
        // The selector gets no parameters or callbacks, so any chosen code stays inside that
        // component.
        builder.OpenComponent<PhoneCodeSelector>(22);
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\n                ");
        // No OnChange is supplied, so this step never receives the phone number.
        builder.OpenComponent<Input>(24);
        builder.AddComponentParameter(25, "ClassName", "no-icon");
        builder.AddComponentParameter(26, "Type", "tel");
        builder.AddComponentParameter(27, "Placeholder", "Phone number");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(28, "\n            ");

        // username
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "form-item");
        builder.AddAttribute(31, "b-gxw8qzuukb");
        // Also unbound, so the username is not kept by this component either.
        builder.OpenComponent<Input>(32);
        builder.AddComponentParameter(33, "Type", "email");
        builder.AddComponentParameter(34, "Icon", "/Assets/Icons/user-square.svg");
        builder.AddComponentParameter(35, "Placeholder", "Username (public name)");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(36, "\n            ");

        // tips
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "form-item");
        builder.AddAttribute(39, "b-gxw8qzuukb");
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "tips");
        builder.AddAttribute(42, "b-gxw8qzuukb");
        builder.OpenComponent<ImageWithText>(43);
        builder.AddComponentParameter(44, "ClassName", "tip");
        builder.AddComponentParameter(45, "Image", "/Assets/Icons/shield-tick.svg");
        builder.AddComponentParameter(46, "Text", "Verify your phone");
        builder.AddComponentParameter(47, "SubText", "Protect your account by connecting it to your phone number.");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(48, "\n        ");

        // agreements
        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "checkbox-container");
        builder.AddAttribute(51, "b-gxw8qzuukb");
        builder.OpenComponent<OldCheckbox>(52);
        builder.AddComponentParameter(53, "Id", "terms");
        // The label is passed as a RenderFragment. Its lambda runs when the checkbox renders its
        // content, not while this method runs.
        builder.AddAttribute(54, "ChildContent", (RenderFragment)(termsBuilder =>
        {
            termsBuilder.AddMarkupContent(55, "\n                I have read and agree to Demo Motors's ");
            termsBuilder.OpenComponent<NavLink>(56);
            termsBuilder.AddComponentParameter(57, "href", "#");
            termsBuilder.AddAttribute(58, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(59, "Terms of Service")));
            termsBuilder.CloseComponent();
            termsBuilder.AddContent(60, " and ");
            termsBuilder.OpenComponent<NavLink>(61);
            termsBuilder.AddComponentParameter(62, "href", "#");
            termsBuilder.AddAttribute(63, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(64, "Privacy Policy")));
            termsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(65, "\n            ");
        // Neither checkbox gets a value or change callback here, so their checked state has no
        // effect on the Create account button.
        builder.OpenComponent<OldCheckbox>(66);
        builder.AddComponentParameter(67, "Id", "updates");
        builder.AddAttribute(68, "ChildContent", (RenderFragment)(updatesBuilder =>
            updatesBuilder.AddMarkupContent(69, "\n                I agree to receive marketing updates from Demo Motors\n            ")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(70, "\n        ");

        // footer
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "footer-container");
        builder.AddAttribute(73, "b-gxw8qzuukb");
        builder.OpenComponent<Button>(74);
        builder.AddComponentParameter(75, "ClassName", "dark");
        builder.AddComponentParameter(76, "Type", "button");
        builder.AddComponentParameter(77, "Text", "Create account");
        // Nothing is checked or submitted on this click; the parent decides what follows.
        builder.AddComponentParameter(78, "OnClick", EventCallback.Factory.Create(this, OpenSindUpSocialMediaVerify));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(79, "\n\n");

        // Type and message reach the alert bar only as parameters, so a change shows once
        // ShowAlert or HideAlert triggers a rerender.
        builder.OpenComponent<AlertBar>(80);
        builder.AddComponentParameter(81, "ClassName", "modal-alert mt-4");
        builder.AddComponentParameter(82, "Type", AlertType);
        builder.AddComponentParameter(83, "Message", AlertMessage);
        builder.CloseComponent();
    }

    private void ShowAlert(AlertType type, string message)
    {
        // Both values are set before the rerender, so a single render carries the new pair.
        AlertType = type;
        AlertMessage = message;
        StateHasChanged();
    }

    private void HideAlert()
    {
        // Clears only the text; the alert type stays until the next ShowAlert.
        AlertMessage = "";
        StateHasChanged();
    }
}
