/*
 * Builds a testimonials section: a car banner in a narrow column beside a carousel that shows one
 * slide at a time, moves horizontally and has pagination. The carousel's ChildContent loops over
 * items and emits one SwiperSlide per entry. Each slide holds a Testimonial whose basic slot lists
 * four TestimonialItem quotes and whose accent slot holds one longer quote.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Phoenix.Website.Frontend.Components.Banners;
using Phoenix.Website.Frontend.Common.Swiper;

namespace Phoenix.Website.Frontend.Components.Testimonial;

public class TestimonialSection : ComponentBase
{
    [Parameter]
    public EventCallback OnClick { get; set; }

    [Parameter]
    public bool IsMapBanner { get; set; } = true;

    /// <summary>
    /// Range(0, 3) yields 0, 1 and 2. Only the count matters, since the loop body never reads the
    /// item, so three slides with identical content are rendered.
    /// </summary>
    private List<int> items = Enumerable.Range(0, 3).ToList();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "section");
        __builder.AddAttribute(1, "class", "testimonial-container");
        __builder.AddAttribute(2, "b-5r8m106vgg");
        __builder.OpenElement(3, "article");
        __builder.AddAttribute(4, "class", "container");
        __builder.AddAttribute(5, "b-5r8m106vgg");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "row testimonial-row");
        __builder.AddAttribute(8, "b-5r8m106vgg");
        // The column classes follow a twelve-column grid convention. On large screens, col-lg-3
        // here and col-lg-9 on the carousel column split the row 3 to 9; on smaller screens col-12
        // stacks both at full width.
        __builder.OpenComponent<CarBanner>(9);
        __builder.AddComponentParameter(10, "ClassName", "col-12 col-lg-3 text");
        __builder.AddComponentParameter(11, "HiddenImage", true);
        __builder.AddComponentParameter(12, "HiddenText", false);
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\n\n\t\t\t");
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "col-12 col-lg-9 testiomnial-carousel-wrapper");
        __builder.AddAttribute(16, "b-5r8m106vgg");
        __builder.OpenComponent<Swiper>(17);
        __builder.AddComponentParameter(18, "ClassName", "testiomnial-carousel");
        __builder.AddComponentParameter(19, "SlidesPerView", 1);
        __builder.AddComponentParameter(20, "Direction", "horizontal");
        __builder.AddComponentParameter(21, "HasPagination", true);
        __builder.AddComponentParameter(22, "Name", "slide");
        // The lambda runs whenever Swiper renders its child content, with its own builder, so
        // items is enumerated again on every Swiper render.
        __builder.AddAttribute(23, "ChildContent", new RenderFragment(slidesBuilder =>
        {
            // Sequence numbers inside the loop repeat on every pass, which Blazor allows for
            // loops. With no key set, slides are matched by position between renders.
            foreach (var item in items)
            {
                slidesBuilder.OpenComponent<SwiperSlide>(24);
                // Each nesting level gets its own builder parameter: slidesBuilder, slideBuilder
                // and contentBuilder. Each must write only its own fragment's frames, because
                // using an outer builder inside an inner lambda would put frames in the wrong
                // place.
                slidesBuilder.AddAttribute(25, "ChildContent", new RenderFragment(slideBuilder =>
                {
                    slideBuilder.OpenComponent<Testimonial>(26);
                    // The basic slot stacks four TestimonialItem cards in this order.
                    slideBuilder.AddAttribute(27, "BasicContent", new RenderFragment(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<TestimonialItem>(28);
                        contentBuilder.AddComponentParameter(29, "Text", "The listing team was exceptionally helpful, and I had funds just 3 days after the auction ended. Great experience.");
                        contentBuilder.AddComponentParameter(30, "AvatarImage", "/Assets/Images/People/avatar1.jpg");
                        contentBuilder.AddComponentParameter(31, "AvatarName", "Alex Carter");
                        contentBuilder.AddComponentParameter(32, "AvatarAddress", "New York, USA");
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(33, "\n\t\t\t\t\t\t\t\t\t");
                        contentBuilder.OpenComponent<TestimonialItem>(34);
                        contentBuilder.AddComponentParameter(35, "Text", "Sold my car in just 2 days. Great experience, highly recommend!");
                        contentBuilder.AddComponentParameter(36, "AvatarImage", "/Assets/Images/People/avatar2.jpg");
                        contentBuilder.AddComponentParameter(37, "AvatarName", "Sam Porter");
                        contentBuilder.AddComponentParameter(38, "AvatarAddress", "Tampa FL, USA");
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(39, "\n\t\t\t\t\t\t\t\t\t");
                        contentBuilder.OpenComponent<TestimonialItem>(40);
                        contentBuilder.AddComponentParameter(41, "Text", "Probably the best experience I've had selling a car privately.");
                        contentBuilder.AddComponentParameter(42, "AvatarImage", "/Assets/Images/People/avatar3.jpg");
                        contentBuilder.AddComponentParameter(43, "AvatarName", "Sam Porter");
                        contentBuilder.AddComponentParameter(44, "AvatarAddress", "Tampa FL, USA");
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(45, "\n\t\t\t\t\t\t\t\t\t");
                        contentBuilder.OpenComponent<TestimonialItem>(46);
                        contentBuilder.AddComponentParameter(47, "Text", "The staff walked me through the entire process even after post sale to make sure everything went smoothly, highly recommended.");
                        contentBuilder.AddComponentParameter(48, "AvatarImage", "/Assets/Images/People/avatar2.jpg");
                        contentBuilder.AddComponentParameter(49, "AvatarName", "Chris Doyle");
                        contentBuilder.AddComponentParameter(50, "AvatarAddress", "New York, USA");
                        contentBuilder.CloseComponent();
                    }));
                    // The accent slot holds a single card with the longest quote, which renders
                    // into Testimonial's second div.
                    slideBuilder.AddAttribute(51, "AccentContent", new RenderFragment(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<TestimonialItem>(52);
                        contentBuilder.AddComponentParameter(53, "Text", "The number of views and interested parties was staggering! The staff walked me through the entire process even after post sale to make sure everything went smoothly, highly recommended. The listing team was exceptionally helpful, and I had funds just 3 days after the auction ended. Great experience.");
                        contentBuilder.AddComponentParameter(54, "AvatarImage", "/Assets/Images/People/avatar4.jpg");
                        contentBuilder.AddComponentParameter(55, "AvatarName", "Dana Reyes");
                        contentBuilder.AddComponentParameter(56, "AvatarAddress", "Indianapolis IN, USA");
                        contentBuilder.CloseComponent();
                    }));
                    slideBuilder.CloseComponent();
                }));
                slidesBuilder.CloseComponent();
            }
        }));
        // Closes Swiper, then closes the four elements opened above in reverse order: the carousel
        // column, the row, the article and the section.
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
