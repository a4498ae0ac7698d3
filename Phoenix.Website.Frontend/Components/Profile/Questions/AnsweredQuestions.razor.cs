using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Questions;

/// <summary>
/// Represents a component for displaying answered questions.
/// </summary>
public partial class AnsweredQuestions : ComponentBase
{
}
