using Microsoft.AspNetCore.Components.Rendering;

// The type-inference helpers that the Razor compiler writes beside a component whose markup holds generic components;
// ServiceHistorySection.cs (compiled Razor output) calls these for its two Option<T> children.
namespace __Blazor.Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo.ServiceHistorySection
{
	/// <summary>
	/// Lets an Option&lt;T&gt; be opened with T taken from the value argument, so the caller never
	/// has to name the type.
	/// </summary>
	internal static class TypeInference
	{
		public static void CreateOption_0<T>(RenderTreeBuilder builder, int seq, int valueSeq, T value, int textSeq, string text, int testIdSeq, string testId)
		{
			builder.OpenComponent<global::Phoenix.Base.Frontend.Components.Selects.Option<T>>(seq);
			builder.AddComponentParameter(valueSeq, "Value", value);
			builder.AddComponentParameter(textSeq, "Text", text);
			builder.AddComponentParameter(testIdSeq, "TestId", testId);
			builder.CloseComponent();
		}

		/// <summary>
		/// Has the same body as CreateOption_0. The separate name gives each Option child its own
		/// helper.
		/// </summary>
		public static void CreateOption_1<T>(RenderTreeBuilder builder, int seq, int valueSeq, T value, int textSeq, string text, int testIdSeq, string testId)
			=> CreateOption_0(builder, seq, valueSeq, value, textSeq, text, testIdSeq, testId);
	}
}
