/*
 * Renders a questions-container div holding two QuestionCard components that get the same
 * hard-coded image, title, question text, time and user values. The parameter names are matched by
 * string to QuestionCard's properties, so renaming one there without changing it here makes Blazor
 * throw when it sets the parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Profile.Questions
{
	public class NewQuestions : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "questions-container");

			// The second card uses sequence numbers 9–15 rather than reusing 2–8, because sequence
			// numbers must be unique and increasing within one render method for Blazor's diff to
			// match the frames.
			builder.OpenComponent<QuestionCard>(2);
			builder.AddComponentParameter(3, "Image", "/Assets/Images/Cars/car1.jpg");
			builder.AddComponentParameter(4, "Title", "2020 Audi R8 Coupe V10");
			builder.AddComponentParameter(5, "Text", "Are all 10 VIN tags present? Could you post photos of them, please?");
			builder.AddComponentParameter(6, "Time", "3 hours ago");
			builder.AddComponentParameter(7, "UserImage", "/Assets/Images/People/avatar2.jpg");
			builder.AddComponentParameter(8, "UserName", "carFan42");
			builder.CloseComponent();

			builder.OpenComponent<QuestionCard>(9);
			builder.AddComponentParameter(10, "Image", "/Assets/Images/Cars/car1.jpg");
			builder.AddComponentParameter(11, "Title", "2020 Audi R8 Coupe V10");
			builder.AddComponentParameter(12, "Text", "Are all 10 VIN tags present? Could you post photos of them, please?");
			builder.AddComponentParameter(13, "Time", "3 hours ago");
			builder.AddComponentParameter(14, "UserImage", "/Assets/Images/People/avatar2.jpg");
			builder.AddComponentParameter(15, "UserName", "carFan42");
			builder.CloseComponent();

			builder.CloseElement();
		}
	}
}
