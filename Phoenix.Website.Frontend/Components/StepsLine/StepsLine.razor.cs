/*
 * Shows a fixed four-step outline of the selling process as a grid of StepItem components. There
 * are no parameters, so the wording can only be changed here. The first three steps pass the
 * Numbers "1" to "3", and the last passes the "sold" class and no Number.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.StepsLine;

public class StepsLine : ComponentBase
{
    /// <summary>
    /// The integer first arguments are sequence numbers that Blazor's diff uses to match output
    /// between renders. Each call site keeps its own constant number, and the numbers increase in
    /// source order within this method.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "steps-line");
        __builder.AddAttribute(2, "b-89fqlh4oz5");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "steps-grid");
        __builder.AddAttribute(5, "b-89fqlh4oz5");
        __builder.OpenComponent<StepItem>(6);
        __builder.AddComponentParameter(7, "Number", "1");
        __builder.AddComponentParameter(8, "Text", "Submit for review");
        __builder.AddComponentParameter(9, "SubText", "Submit your car for a specialist to review. Once your car is accepted for auction, we’ll work together to finalize a market appropriate value.");
        __builder.CloseComponent();
        __builder.AddMarkupContent(10, "\n\t\t");
        __builder.OpenComponent<StepItem>(11);
        __builder.AddComponentParameter(12, "Number", "2");
        __builder.AddComponentParameter(13, "Text", "Getting ready for auction");
        __builder.AddComponentParameter(14, "SubText", "We will start curating your listing, which includes writing the listing and dispatching professional photography services.");
        __builder.CloseComponent();
        __builder.AddMarkupContent(15, "\n\t\t");
        __builder.OpenComponent<StepItem>(16);
        __builder.AddComponentParameter(17, "Number", "3");
        __builder.AddComponentParameter(18, "Text", "Promote and go live");
        __builder.AddComponentParameter(19, "SubText", "Once you have approved the details of your listing, we set the go-live date together and start promoting your vehicle to our unmatched global audience.");
        __builder.CloseComponent();
        __builder.AddMarkupContent(20, "\n\t\t");
        // With no Number set, StepItem keeps its empty default and leaves out the number badge, so
        // this closing step shows only its text. "sold" is appended to StepItem's "step-item "
        // class so it can be styled apart.
        __builder.OpenComponent<StepItem>(21);
        __builder.AddComponentParameter(22, "ClassName", "sold");
        __builder.AddComponentParameter(23, "Text", "SOLD!");
        __builder.AddComponentParameter(24, "SubText", "Once your car is sold, we will connect you with the winning bidder so you can complete the transaction. We will guide you through this process.");
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
