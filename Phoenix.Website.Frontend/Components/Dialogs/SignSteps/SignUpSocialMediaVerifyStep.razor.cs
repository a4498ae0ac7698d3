/*
 * Renders the phone-verification step of social sign-up: a code input, a card with the phone
 * number the code was sent to, and Verify account and Skip for now buttons that forward to the
 * parent's OnVerifyClicked and OnSkipClicked callbacks. The code input is not bound, so this
 * component never passes the entered code on. An alert bar at the bottom renders from AlertType
 * and AlertMessage, which ShowAlert and HideAlert update before forcing a rerender.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using System;
namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public class SignUpSocialMediaVerifyStep : ComponentBase
{
    [Parameter] public EventCallback OnVerifyClicked { get; set; }
    [Parameter] public EventCallback OnSkipClicked { get; set; }

    private AlertType AlertType { get; set; }
    private string AlertMessage { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h2 b-sw8hz4pidc>Verify Phone</h2>\n");
        builder.AddMarkupContent(1, "<p b-sw8hz4pidc>Please verify your account with your phone number.</p>\n\n");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "verify-container");
        builder.AddAttribute(4, "b-sw8hz4pidc");

        builder.OpenElement(5, "form");
        builder.AddAttribute(6, "b-sw8hz4pidc");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "form-grid");
        builder.AddAttribute(9, "b-sw8hz4pidc");

        // verification code
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "form-item");
        builder.AddAttribute(12, "b-sw8hz4pidc");
        // No OnChange is supplied, so the typed code stays inside the Input component.
        builder.OpenComponent<Input>(13);
        builder.AddComponentParameter(14, "Type", "text");
        builder.AddComponentParameter(15, "Icon", "/Assets/Icons/password.svg");
        builder.AddComponentParameter(16, "Placeholder", "Phone verification code");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(17, "\n            ");

        // sent-to phone
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "form-item text");
        builder.AddAttribute(20, "b-sw8hz4pidc");
        builder.AddMarkupContent(21, "\n                We sent a verification code to your phone:\n                ");
        // The flag and the number are fixed values in the markup, not the number entered on the
        // earlier step.
        builder.OpenComponent<ImageWithText>(22);
        builder.AddComponentParameter(23, "ClassName", "input circle");
        builder.AddComponentParameter(24, "Image", "/Assets/Countries/USA.svg");
        builder.AddComponentParameter(25, "Text", "+1 555 010 0199");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(26, "\n        ");

        // footer
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "footer-container skip");
        builder.AddAttribute(29, "b-sw8hz4pidc");
        builder.OpenComponent<Button>(30);
        builder.AddComponentParameter(31, "ClassName", "dark");
        builder.AddComponentParameter(32, "Type", "button");
        builder.AddComponentParameter(33, "Text", "Verify account");
        // Both buttons only raise parent callbacks; the parent handles verifying or skipping.
        builder.AddComponentParameter(34, "OnClick", EventCallback.Factory.Create(this, OnVerifyClicked));
        builder.CloseComponent();
        builder.AddMarkupContent(35, "\n            ");
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "sign-wrapper");
        builder.AddAttribute(38, "b-sw8hz4pidc");
        builder.OpenComponent<Button>(39);
        builder.AddComponentParameter(40, "Type", "button");
        builder.AddComponentParameter(41, "ClassName", "text");
        builder.AddComponentParameter(42, "Text", "Skip for now");
        builder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create(this, OnSkipClicked));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(44, "\n\n");

        // The alert bar receives its type and message as plain parameters, so it changes only on
        // the rerender that ShowAlert or HideAlert triggers.
        builder.OpenComponent<AlertBar>(45);
        builder.AddComponentParameter(46, "ClassName", "modal-alert");
        builder.AddComponentParameter(47, "Type", AlertType);
        builder.AddComponentParameter(48, "Message", AlertMessage);
        builder.CloseComponent();
    }

    private void ShowAlert(AlertType type, string message)
    {
        // Both values are set before StateHasChanged, so a single rerender carries the new pair.
        AlertType = type;
        AlertMessage = message;
        StateHasChanged();
    }

    private void HideAlert()
    {
        // Clears only the text; AlertType is left as it was.
        AlertMessage = "";
        StateHasChanged();
    }
}
