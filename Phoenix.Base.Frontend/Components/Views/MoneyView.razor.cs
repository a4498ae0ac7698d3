/*
 * Shows a decimal amount as money. CurrencyUtility.FormatToParts splits Value for the given
 * CurrencyCode into typed parts, and each part becomes its own span whose class names its type.
 * Styles can therefore treat separators, sign and currency apart from the digits. The outer span
 * carries money-view, number-view, ClassName and TestId.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Base.Frontend.Components.Views
{
    public class MoneyView : ComponentBase
    {
        [Parameter] public string TestId { get; set; }
        [Parameter] public decimal Value { get; set; }
        [Parameter] public string ClassName { get; set; } = "";
        [Parameter] public CurrencyCode CurrencyCode { get; set; }

        /// <summary>
        /// Maps each part type to a fixed class; for example, a Group part becomes
        /// number-group-separator. Any type not listed falls to number-unknown.
        /// </summary>
        private string GetClassName(NumberPartType type)
        {
            return type switch
            {
                NumberPartType.Integer => "number-integer",
                NumberPartType.Fraction => "number-fraction",
                NumberPartType.UnaryMinus => "number-sign",
                NumberPartType.Decimal => "number-decimal-separator",
                NumberPartType.Group => "number-group-separator",
                NumberPartType.Currency => "number-currency",
                NumberPartType.Literal => "number-literal",
                NumberPartType.WhiteSpace => "number-white-space",
                _ => "number-unknown"
            };
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            string classes = StyleUtility.Join(new List<string>{
                "money-view",
                "number-view",
                ClassName
            });
            __builder.OpenElement(0, "span");
            __builder.AddAttribute(1, "class", classes);
            __builder.AddAttribute(2, "data-testid", TestId);
            // Parts are emitted in the order FormatToParts yields them, with no text added between
            // the spans.
            foreach (var part in CurrencyUtility.FormatToParts(Value, CurrencyCode))
            {
                __builder.OpenElement(3, "span");
                __builder.AddAttribute(4, "class", GetClassName(part.Type));
                __builder.AddContent(5, part.Value);
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
