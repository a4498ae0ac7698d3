/*
 * Holds only parameters for a repeating input list; the parent sets the label, placeholder, value
 * and row count, and receives add, remove and change callbacks.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class InputList : ComponentBase
{
    [Parameter] public EventCallback OnChange { get; set; }
    [Parameter] public EventCallback OnRemove { get; set; }
    [Parameter] public EventCallback OnAdd { get; set; }
    [Parameter] public int Count { get; set; } = 1;
    [Parameter] public string Label { get; set; } = "";
    [Parameter] public string Placeholder { get; set; } = "";
    [Parameter] public string Value { get; set; } = "";
}
