/*
 * Renders the navigation's notifications button, an unseen-count badge and, when open, the list of
 * NotificationService's notifications. It subscribes to the service's OnUpdate in OnInitialized
 * and unsubscribes in Dispose. Until the first open, the badge adds the UnseenCount parameter to
 * any unseen notifications the service already holds. Opening loads them, then counts only the
 * service's list and marks all as seen.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Common;

/// <summary>
/// The notifications button of the navigation: the count of unseen notifications and, on click, the list of
/// notifications (from <see cref="NotificationConfig"/>'s templates), which marks them all as seen.
/// </summary>
public class NotificationsNav : ComponentBase, IDisposable
{
	[Inject] protected NotificationService NotificationService { get; set; } = null!;

	/// <summary>The unseen count known before the notifications are loaded.</summary>
	[Parameter] public int UnseenCount { get; set; }

	private bool isOpen;
	private bool isLoaded;

	protected override void OnInitialized()
	{
		NotificationService.OnUpdate += HandleUpdate;
	}

	public void Dispose()
	{
		NotificationService.OnUpdate -= HandleUpdate;
	}

	private void HandleUpdate()
	{
		// InvokeAsync dispatches the re-render to the renderer, wherever the service raises the
		// event.
		InvokeAsync(StateHasChanged);
	}

	private int Count
	{
		get
		{
			var unseen = NotificationService.Notifications.Count(n => !n.IsSeen);
			// Example: UnseenCount 3 and one unseen notification already held give 4 before
			// loading; after loading, only the service's unseen count is shown.
			return isLoaded ? unseen : UnseenCount + unseen;
		}
	}

	private async Task ToggleAsync()
	{
		isOpen = !isOpen;
		// Closing only flips the flag; nothing is loaded or marked.
		if (!isOpen)
			return;

		await NotificationService.EnsureLoadedAsync();
		// This is set only after loading, so Count stops adding UnseenCount once the service holds
		// the full list.
		isLoaded = true;

		if (NotificationService.Notifications.Any(n => !n.IsSeen))
		{
			var result = await NotificationService.MarkAsSeenAsync();
			// Local flags change only when the call reports no exception, so after a failure the
			// notifications stay unseen.
			if (result.Exception is null)
			{
				foreach (var notification in NotificationService.Notifications)
					notification.IsSeen = true;
			}
		}
	}

	/// <summary>
	/// Replaces each {key} placeholder with its argument, and leaves unmatched placeholders in
	/// place: "/listing/{id}" with id=7 gives "/listing/7".
	/// </summary>
	private static string Fill(string text, Dictionary<string, string> arguments)
	{
		foreach (var argument in arguments)
			text = text.Replace("{" + argument.Key + "}", argument.Value);
		return text;
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", isOpen ? "notifications-nav open" : "notifications-nav");

		builder.OpenComponent<Button>(2);
		builder.AddComponentParameter(3, "ClassName", "icon f-white");
		builder.AddComponentParameter(4, "Image", "/Assets/Icons/notification.svg");
		builder.AddComponentParameter(5, "TestId", "notifications-button");
		builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create(this, ToggleAsync));
		builder.CloseComponent();

		if (Count > 0)
		{
			builder.OpenElement(7, "span");
			builder.AddAttribute(8, "class", "notifications-count");
			builder.AddAttribute(9, "data-testid", "notifications-count");
			builder.AddContent(10, Count);
			builder.CloseElement();
		}

		if (isOpen)
		{
			builder.OpenElement(11, "ul");
			builder.AddAttribute(12, "class", "notifications-list");
			builder.AddAttribute(13, "data-testid", "notifications-list");
			if (NotificationService.Notifications.Count == 0)
				builder.AddMarkupContent(14, "<li class=\"empty\">You have no notifications</li>");

			foreach (var notification in NotificationService.Notifications)
			{
				NotificationTemplate template;
				try
				{
					// Types for which NotificationConfig.Get throws NotImplementedException are
					// left out of the list.
					template = NotificationConfig.Get(notification.Type);
				}
				catch (NotImplementedException)
				{
					continue;
				}

				builder.OpenElement(15, "li");
				// Keying by Id lets the diff keep each item's element when the list changes.
				builder.SetKey(notification.Id);
				builder.AddAttribute(16, "class", notification.IsSeen ? "notification" : "notification unseen");
				builder.OpenElement(17, "a");
				builder.AddAttribute(18, "href", Fill(template.Url, notification.Arguments));
				builder.OpenElement(19, "img");
				builder.AddAttribute(20, "src", template.IconPath.Replace('\\', '/'));
				builder.AddAttribute(21, "alt", "");
				builder.CloseElement();
				builder.OpenElement(22, "span");
				builder.AddAttribute(23, "class", "message");
				builder.AddContent(24, Fill(template.Message, notification.Arguments));
				builder.CloseElement();
				builder.OpenElement(25, "span");
				builder.AddAttribute(26, "class", "date");
				// CreatedAt is shown in local time, using the current culture's short date and
				// time pattern.
				builder.AddContent(27, notification.CreatedAt.ToLocalTime().ToString("g"));
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();
		}

		builder.CloseElement();
	}
}
