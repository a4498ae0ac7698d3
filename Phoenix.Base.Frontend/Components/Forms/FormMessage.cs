using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Shared.Attributes.Validation;

namespace Phoenix.Base.Frontend.Components.Forms;

/// <summary>
/// Defines two plain data types for form feedback: a general message with a type and text, and a
/// validation error that ties a message and its validation result to a member path.
/// </summary>
public class FormMessage
{
	public FormMessageType Type { get; set; }
	public string Content { get; set; } = "";
}

public class ValidationError
{
	public ValidationResult? Result { get; set; }
	public string MemberPath { get; set; } = "";
	public string Message { get; set; } = "";

	/// <summary>
	/// The parameterless constructor leaves MemberPath and Message empty and Result null, for
	/// filling in later through the setters.
	/// </summary>
	public ValidationError()
	{
	}

	public ValidationError(string memberPath, string message, ValidationResult result)
	{
		MemberPath = memberPath;
		Message = message;
		Result = result;
	}
}
