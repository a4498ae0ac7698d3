/*
 * Shows a user's name without its leading @ inside a span. Hovering sets a private flag that is
 * passed as IsVisible to an optional UserInfoBalloon, and a click navigates to that user's page.
 * The flag is reset to hidden whenever the parent supplies parameters, so a re-render from the
 * parent closes an open balloon.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Dropdowns;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class MentionView : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "mention-view " + ClassName);
        builder.AddAttribute(2, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseEnter));
        builder.AddAttribute(3, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseLeave));
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseClick));
        builder.AddAttribute(5, "data-testid", TestId);
        // TrimStart removes every leading '@', so "@@bob" is shown as "bob".
        builder.AddContent(6, UserDto.Username.TrimStart('@'));

        if (HasPopup)
        {
            // The balloon is nested inside the span, so moving the pointer onto it does not fire
            // mouseleave on the span.
            builder.OpenComponent<UserInfoBalloon>(7);
            builder.AddComponentParameter(8, "IsVisible", IsBalloonVisible);
            builder.AddComponentParameter(9, "UserDto", UserDto);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    [Parameter] public bool HasPopup { get; set; } = false;

    [Inject] private UserService UserService { get; set; }

    private bool IsBalloonVisible { get; set; }

    protected override void OnParametersSet()
    {
        // This runs on every parameter update, not only the first. It hides the balloon even while
        // the pointer is still over the name.
        IsBalloonVisible = false;
    }

    [Parameter] public PublicUserDto UserDto { get; set; } = new();

    [Parameter] public string ClassName { get; set; } = "";

    private void HandleMouseClick()
    {
        // This uses the same trimmed name as the display, so "@bob" leads to /user/bob.
        NavManager.NavigateTo($"/user/{UserDto.Username.TrimStart('@')}");
    }

    [Parameter] public string? TestId { get; set; }

    private void HandleMouseEnter()
    {
        // Changing the flag is enough to update the view. The callbacks were created with this
        // component as receiver, so it re-renders after each event.
        IsBalloonVisible = true;
    }

    private void HandleMouseLeave()
    {
        IsBalloonVisible = false;
    }

    [Inject] private NavigationManager NavManager { get; set; }
}
