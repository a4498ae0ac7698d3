/*
 * One choice for an ISelect<T>. Placed inside a select's cascade, it adds itself to Parent when it
 * initializes, and the select renders the row from its fields.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Base.Frontend.Components.Selects;

public class Option<T> : ComponentBase, IDisposable
{
    [CascadingParameter] public required ISelect<T> Parent { get; set; }
    [Parameter] public required T Value { get; set; }
    [Parameter] public string ClassName { get; set; } = "";
    [Parameter] public string ImagePath { get; set; } = "";
    [Parameter] public string Text { get; set; } = "";
    [Parameter] public string SubText { get; set; } = "";
    [Parameter] public string? TestId { get; set; }

    protected override void OnInitialized()
    {
        Parent.AddOption(this);
    }

    /// <summary>
    /// Disposal takes it back out of the parent's list.
    /// </summary>
    public void Dispose()
    {
        Parent.RemoveOption(this);
    }
}
