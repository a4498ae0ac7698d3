/*
 * Renders one question card: a car image, a title, a "Q:" line, a time and a user block, then an
 * action area, and optionally a reply editor and an answer panel. Eight private flags drive what
 * shows, and only the click and hover handlers change them. Each EventCallback is created with
 * this component as receiver, so Blazor re-renders the card after every handler. Clicking "Reply
 * now" opens the editor. Publish swaps the button for a Waiting badge, clicking that shows
 * Replied, and clicking Replied brings the button back as "View reply", which toggles the answer
 * panel; Edit reply reopens the editor.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using ImageComponent = Phoenix.Base.Frontend.Components.Image;

namespace Phoenix.Website.Frontend.Components.Profile.Questions
{
	public class QuestionCard : ComponentBase
	{
		/// <summary>
		/// Starts true so a new card shows "Reply now". OnPublish sets it false, which hides the
		/// button and lets the Waiting or Replied badge show; OnReplied sets it true again.
		/// </summary>
		private bool IsButton { get; set; } = true;
		/// <summary>
		/// The two tooltip flags are flipped by the mouseenter and mouseleave handlers on the
		/// editor's upload buttons.
		/// </summary>
		private bool IsImageTooltip { get; set; }
		private bool IsVideoTooltip { get; set; }
		/// <summary>
		/// IsReply shows the editor and IsAnswer shows the answer panel. They are separate flags,
		/// so both can be true: after Edit reply, clicking View reply again shows the answer under
		/// the open editor.
		/// </summary>
		private bool IsReply { get; set; }
		private bool IsAnswer { get; set; }
		/// <summary>
		/// Set in sequence by the handlers (Publish, then Waiting, then Replied), so normally at
		/// most one of these is true at a time.
		/// </summary>
		private bool IsWaiting { get; set; }
		private bool IsReplied { get; set; }
		/// <summary>
		/// Becomes true once the Replied badge is clicked and is never reset. From then on the
		/// action button's label, style and click behaviour change.
		/// </summary>
		private bool IsView { get; set; }

		[Parameter]
		public string Image { get; set; }
		[Parameter]
		public string Title { get; set; }
		[Parameter]
		public string Text { get; set; }
		[Parameter]
		public string Time { get; set; }
		[Parameter]
		public string UserImage { get; set; }
		[Parameter]
		public string UserName { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "listing-card-container question-card");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "listing-card-wrapper");

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "question-card-wrapper");

			// The car image is drawn at a fixed 116 by 76, with Width and Height passed as
			// strings.
			builder.OpenComponent<ImageComponent>(6);
			builder.AddComponentParameter(7, "ClassName", "image-car");
			builder.AddComponentParameter(8, "Src", Image);
			builder.AddComponentParameter(9, "Alt", "Car image");
			builder.AddComponentParameter(10, "Width", "116");
			builder.AddComponentParameter(11, "Height", "76");
			builder.CloseComponent();

			builder.OpenElement(12, "div");
			builder.AddAttribute(13, "class", "question-card-content");
			builder.AddContent(14, Title);
			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", "question-text-wrapper");
			// AddMarkupContent inserts "Q: " as raw markup, while AddContent below HTML-encodes
			// the Text parameter, so any tags in a question show as text.
			builder.AddMarkupContent(17, "Q: ");
			builder.OpenElement(18, "span");
			builder.AddContent(19, Text);
			builder.CloseElement();
			builder.CloseElement();
			builder.OpenComponent<ImageWithText>(20);
			builder.AddComponentParameter(21, "Text", Time);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenComponent<CarUser>(22);
			builder.CloseComponent();

			// The action area shows the button, the Waiting badge, the Replied badge, or nothing.
			// The badges need IsButton to be false, and Waiting wins if both badge flags are set.
			if (IsButton)
			{
				builder.OpenComponent<Button>(23);
				// Before any reply is viewed it is a grey "Reply now" button; once IsView is true
				// it gets an empty class and reads "View reply".
				builder.AddComponentParameter(24, "ClassName", IsView ? "" : "grey");
				builder.AddComponentParameter(25, "Text", IsView ? "View reply" : "Reply now");
				builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create(this, OpenReply));
				builder.CloseComponent();
			}
			if (!IsButton && IsWaiting)
			{
				builder.OpenComponent<ImageWithText>(27);
				builder.AddComponentParameter(28, "ClassName", "waiting");
				builder.AddComponentParameter(29, "Image", "/Assets/Icons/clock-y.svg");
				builder.AddComponentParameter(30, "Text", "Waiting");
				builder.AddComponentParameter(31, "SubText", "Waiting for reply");
				builder.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create(this, OnWaiting));
				builder.CloseComponent();
			}
			else if (!IsButton && IsReplied)
			{
				builder.OpenComponent<ImageWithText>(33);
				builder.AddComponentParameter(34, "ClassName", "replied");
				builder.AddComponentParameter(35, "Image", "/Assets/Icons/copy-success-g.svg");
				builder.AddComponentParameter(36, "Text", "Replied");
				builder.AddComponentParameter(37, "SubText", "Seller replied");
				builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create(this, OnReplied));
				builder.CloseComponent();
			}
			// This closes question-card-wrapper, so the editor and the answer panel below render
			// under the card row, inside listing-card-wrapper.
			builder.CloseElement();

			// Reply editor: a textarea with a close button, two hover-tooltip upload buttons,
			// Publish, and three preview tiles.
			if (IsReply)
			{
				builder.OpenElement(39, "div");
				builder.AddAttribute(40, "class", "add-reply-container");

				builder.OpenElement(41, "div");
				builder.AddAttribute(42, "class", "reply-text-wrapper");

				builder.OpenComponent<Textarea>(43);
				builder.AddComponentParameter(44, "Palceholder", "Your Answer");
				builder.AddComponentParameter(45, "Rows", "6");
				builder.CloseComponent();

				builder.OpenComponent<Button>(46);
				builder.AddComponentParameter(47, "ClassName", "close");
				builder.AddComponentParameter(48, "Image", "/Assets/Icons/delete.svg");
				builder.AddComponentParameter(49, "OnClick", EventCallback.Factory.Create(this, OnClose));
				builder.CloseComponent();

				builder.OpenElement(50, "div");
				builder.AddAttribute(51, "class", "reply-buttons-group");

				builder.OpenElement(52, "div");
				builder.AddAttribute(53, "class", "reply-button");
				// The same toggle handles both enter and leave. Starting from false, enter sets it
				// true and leave sets it false; because the handlers sit on the wrapper div, the
				// tooltip child stays inside the hover area.
				builder.AddAttribute(54, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, ShowImageTooltip));
				builder.AddAttribute(55, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, ShowImageTooltip));
				builder.OpenComponent<Button>(56);
				builder.AddComponentParameter(57, "ClassName", "icon");
				builder.CloseComponent();
				if (IsImageTooltip)
				{
					builder.OpenComponent<Tooltip>(58);
					builder.AddComponentParameter(59, "Text", "Upload image");
					builder.AddComponentParameter(60, "SubText", "Supported formats: PNG, JPG, PDF");
					builder.CloseComponent();
				}
				builder.CloseElement();

				builder.OpenElement(61, "div");
				builder.AddAttribute(62, "class", "reply-button");
				builder.AddAttribute(63, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, ShowVideoTooltip));
				builder.AddAttribute(64, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, ShowVideoTooltip));
				builder.OpenComponent<Button>(65);
				builder.AddComponentParameter(66, "ClassName", "icon");
				builder.AddComponentParameter(67, "Image", "/Assets/Icons/video-play.svg");
				builder.CloseComponent();
				if (IsVideoTooltip)
				{
					builder.OpenComponent<Tooltip>(68);
					builder.AddComponentParameter(69, "Text", "Upload video");
					builder.AddComponentParameter(70, "SubText", "Supported formats: MP4, MOV, WMV");
					builder.CloseComponent();
				}
				builder.CloseElement();

				// Publish runs OnPublish, which closes the editor and moves the action area to
				// Waiting.
				builder.OpenComponent<Button>(71);
				builder.AddComponentParameter(72, "ClassName", "comment");
				builder.AddComponentParameter(73, "Text", "Publish");
				builder.AddComponentParameter(74, "OnClick", EventCallback.Factory.Create(this, OnPublish));
				builder.CloseComponent();

				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(75, "div");
				builder.AddAttribute(76, "class", "reply-images-wrapper");

				// IsUploaded is not passed, so it stays false and each preview shows its delete
				// button wired to OnDelte.
				builder.OpenComponent<UploadMedia>(77);
				builder.AddComponentParameter(78, "MediaImage", "/Assets/Icons/picture-w.svg");
				builder.AddComponentParameter(79, "UploadImage", "/Assets/Images/Cars/car3.jpg");
				builder.AddComponentParameter(80, "OnDelete", EventCallback.Factory.Create(this, OnDelte));
				builder.CloseComponent();

				builder.OpenComponent<UploadMedia>(81);
				builder.AddComponentParameter(82, "MediaImage", "/Assets/Icons/picture-w.svg");
				builder.AddComponentParameter(83, "UploadImage", "/Assets/Images/Cars/car2.jpg");
				builder.AddComponentParameter(84, "OnDelete", EventCallback.Factory.Create(this, OnDelte));
				builder.CloseComponent();

				builder.OpenComponent<UploadMedia>(85);
				builder.AddComponentParameter(86, "MediaImage", "/Assets/Icons/video-w.svg");
				builder.AddComponentParameter(87, "UploadImage", "/Assets/Images/Cars/car1.jpg");
				builder.AddComponentParameter(88, "OnDelete", EventCallback.Factory.Create(this, OnDelte));
				builder.CloseComponent();

				builder.CloseElement();
				builder.CloseElement();
			}

			// The answer panel prints the same Text parameter after "A: " and shows three tiles
			// with IsUploaded true, so they have no delete buttons.
			if (IsAnswer)
			{
				builder.OpenElement(89, "div");
				builder.AddAttribute(90, "class", "reply-container");

				builder.OpenElement(91, "div");
				builder.AddAttribute(92, "class", "question-text-wrapper");
				builder.AddMarkupContent(93, "A: ");
				builder.OpenElement(94, "span");
				builder.AddContent(95, Text);
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(96, "div");
				builder.AddAttribute(97, "class", "reply-images-wrapper");
				builder.OpenElement(98, "div");
				builder.AddAttribute(99, "class", "reply-images-list");

				builder.OpenComponent<UploadMedia>(100);
				builder.AddComponentParameter(101, "UploadImage", "/Assets/Images/Cars/car3.jpg");
				builder.AddComponentParameter(102, "IsUploaded", true);
				builder.CloseComponent();

				builder.OpenComponent<UploadMedia>(103);
				builder.AddComponentParameter(104, "UploadImage", "/Assets/Images/Cars/car2.jpg");
				builder.AddComponentParameter(105, "IsUploaded", true);
				builder.CloseComponent();

				builder.OpenComponent<UploadMedia>(106);
				builder.AddComponentParameter(107, "UploadImage", "/Assets/Images/Cars/car1.jpg");
				builder.AddComponentParameter(108, "IsUploaded", true);
				builder.CloseComponent();

				builder.CloseElement();

				// Edit reply runs OpenEdit, which swaps this panel for the editor.
				builder.OpenComponent<Button>(109);
				builder.AddComponentParameter(110, "ClassName", "grey");
				builder.AddComponentParameter(111, "Image", "/Assets/Icons/edit.svg");
				builder.AddComponentParameter(112, "Text", "Edit reply");
				builder.AddComponentParameter(113, "OnClick", EventCallback.Factory.Create(this, OpenEdit));
				builder.CloseComponent();

				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
		}

		private void OnDelte()
		{
		}

		/// <summary>
		/// Before IsView is set, a click opens the editor. After OnReplied, each click flips
		/// IsAnswer: the first shows the answer panel, the second hides it, and the editor is left
		/// untouched.
		/// </summary>
		private void OpenReply()
		{
			if(IsView)
			{
				IsAnswer = !IsAnswer;
				return;
			}
			IsReply = true;
		}
		/// <summary>
		/// Hides only the editor; the action area keeps its current state.
		/// </summary>
		private void OnClose()
		{
			IsReply = false;
		}

		/// <summary>
		/// Reached only by clicking the Waiting badge; this moves the card to the Replied badge.
		/// </summary>
		private void OnWaiting()
		{
			IsWaiting = false;
			IsReplied = true;
		}

		/// <summary>
		/// Restores the action button with IsView set, so it now reads "View reply" and toggles the
		/// answer instead of opening the editor.
		/// </summary>
		private void OnReplied()
		{
			IsReplied = false;
			IsButton = true;
			IsView = true;
		}

		/// <summary>
		/// Leaves IsButton and IsView as they are, so after editing, Publish runs the Waiting and
		/// Replied cycle again.
		/// </summary>
		private void OpenEdit()
		{
			IsAnswer = false;
			IsReply = true;
		}

		/// <summary>
		/// IsView is not cleared here, so after a second publish cycle the restored button still
		/// reads "View reply".
		/// </summary>
		private void OnPublish()
		{
			IsReply = false;
			IsButton = false;
			IsWaiting = true;
		}

		/// <summary>
		/// Called on both enter and leave, so the flag stays in step with the pointer only while
		/// those events arrive in pairs.
		/// </summary>
		private void ShowImageTooltip()
		{
			IsImageTooltip = !IsImageTooltip;
		}

		private void ShowVideoTooltip()
		{
			IsVideoTooltip = !IsVideoTooltip;
		}
	}
}
