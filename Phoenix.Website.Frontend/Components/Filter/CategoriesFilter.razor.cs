/*
 * Renders the quick-filter bar above the listings. The left group holds a price selector and
 * Automatic/Manual toggle items, and the right group holds Detailed Filter and Save Search
 * buttons. The parent supplies ShowFilter, which the Detailed Filter button invokes. The parent
 * also supplies a list of make years, which is sorted whenever parameters are set. The FilterItem
 * toggles keep their selection inside themselves and get no callback here, so their state never
 * reaches this component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Selectors;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;
using System.Collections.Generic;
using System.Linq;

namespace Phoenix.Website.Frontend.Components.Filter
{
    public class CategoriesFilter : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to each element this component renders itself, so that
        /// its scoped stylesheet rules match them; child components such as PriceSelector do not
        /// receive it.
        /// </summary>
        private const string CssScope = "b-nahxkixkqc";

        [Parameter]
        public EventCallback ShowFilter { get; set; }

        [Parameter]
        public EventCallback<ListingQueryDto> OnSelectedFilters { get; set; }

        [Parameter]
        public VehicleBodyType? VehicleBody { get; set; }
        /// <summary>
        /// Defaults to an empty list, so the Any() check in OnParametersSet has something to read
        /// when the parent passes nothing.
        /// </summary>
        [Parameter]
        public List<int> VehicleMakeYears { get; set; } = new();
        ListingQueryDto listingQueryDto = new();
        protected override void OnParametersSet()
        {
            // Sorts the parent's own list object in place, ascending, each time parameters arrive.
            // For example, [2019, 2015, 2021] becomes [2015, 2019, 2021] for the parent as well.
            if (VehicleMakeYears.Any())
            {
                VehicleMakeYears.Sort();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals, one per source position, so Blazor's diff can
            // match frames between renders; keep each one unique and never compute them.
            builder.OpenElement(0, "article");
            builder.AddAttribute(1, "class", "filter-container container");
            builder.AddAttribute(2, CssScope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "filter-group");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "date-wrapper");
            builder.AddAttribute(8, CssScope);
            builder.OpenComponent<PriceSelector>(9);
            builder.CloseComponent();
            builder.CloseElement();

            // Whitespace text between sibling blocks, kept so the spacing matches the markup
            // layout.
            builder.AddMarkupContent(10, "\n\t\t");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "filter-subgroup separator");
            builder.AddAttribute(13, CssScope);

            builder.OpenComponent<FilterItem>(14);
            builder.AddComponentParameter(15, nameof(FilterItem.ClassName), "vertical");
            builder.AddComponentParameter(16, nameof(FilterItem.Image), "/Assets/Icons/Filter/automatic.svg");
            builder.AddComponentParameter(17, nameof(FilterItem.Text), "Automatic");
            builder.CloseComponent();

            builder.AddMarkupContent(18, "\n\t\t\t");

            builder.OpenComponent<FilterItem>(19);
            builder.AddComponentParameter(20, nameof(FilterItem.ClassName), "vertical");
            builder.AddComponentParameter(21, nameof(FilterItem.Image), "/Assets/Icons/Filter/manual.svg");
            builder.AddComponentParameter(22, nameof(FilterItem.Text), "Manual");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(23, "\n\n\t");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "filter-group justify-content-end");
            builder.AddAttribute(26, CssScope);

            builder.OpenComponent<Button>(27);
            builder.AddComponentParameter(28, "Text", "Detailed Filter");
            builder.AddComponentParameter(29, "Image", "/Assets/Icons/receipt.svg");
            // Clicking this button invokes the parent's ShowFilter callback.
            builder.AddComponentParameter(30, "OnClick", EventCallback.Factory.Create(this, ShowFilter));
            builder.CloseComponent();

            builder.AddMarkupContent(31, "\n\t\t");

            builder.OpenComponent<Button>(32);
            builder.AddComponentParameter(33, "ClassName", "blue");
            builder.AddComponentParameter(34, "Text", "Save Search");
            builder.AddComponentParameter(35, "Image", "/Assets/Icons/notification.svg");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
