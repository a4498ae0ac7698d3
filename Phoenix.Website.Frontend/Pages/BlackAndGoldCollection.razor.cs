/*
 * Builds a landing page by writing Blazor render-tree frames directly, with no Razor markup. The
 * page holds the title and head metadata, a collection section with car teasers, text blocks and a
 * looping image carousel, then a subscribe form and a newsletter component. BuildRenderTree sets
 * the order, and each helper appends to the same builder. The nesting has to stay balanced: each
 * OpenScoped call is matched by a CloseElement further on. Most text goes in as raw markup
 * constants. Only the URLs known at render time are written as attribute frames.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components;
using Phoenix.Website.Frontend.Common.Swiper;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Forms;
using SwiperComponent = Phoenix.Website.Frontend.Common.Swiper.Swiper;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// Renders the page without parameters; its output depends only on the constants below and the
/// injected navigation manager.
/// </summary>
public class BlackAndGoldCollectionPage : ComponentBase
{
  /// <summary>
  /// Written as a valueless attribute on the page's own elements and opening markup tags, so that
  /// stylesheets keyed on this attribute match them; child components such as Image and ImageSet do
  /// not receive it.
  /// </summary>
  private const string Scope = "b-50w0pipfoe";

  /// <summary>
  /// Shared by the browser title and the og:title meta tag, so changing it updates both.
  /// </summary>
  private const string PageHeading = "EVTARO Cars Platinum | Exclusive Concierge Service for Car Enthusiasts";

  /// <summary>
  /// Gallery images are looked up by number from 1 to this count, each with a "-2x" twin, so the
  /// image folder must contain 2 × 15 files.
  /// </summary>
  private const int GallerySlideCount = 15;

  /// <summary>
  /// Only constant pieces are interpolated here, so the whole string is still a compile-time
  /// constant; these tags precede the dynamic og:url and og:image tags.
  /// </summary>
  private const string HeadMetaMarkup =
    $"<meta property=\"og:title\" content=\"{PageHeading}\" {Scope}>\n" +
    $"\t<meta property=\"og:description\" content=\"Join our live car auctions and bid on the most sought-after vehicles. Experience the thrill of real-time bidding and secure your dream car.\" {Scope}>\n" +
    $"\t<meta name=\"description\" content=\"EVTARO Cars Platinum, where we host the rarest, most exceptional vehicles and collections at auction.\" {Scope}>\n" +
    $"\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" {Scope}>\n    ";

  /// <summary>
  /// Inserted raw through AddMarkupContent, so the HTML is emitted as written and not encoded.
  /// </summary>
  private const string LandingMarkup =
    $"<div class=\"row\" {Scope}><div class=\"col-12\" {Scope}><div class=\"landing first\" {Scope}><div class=\"content\" {Scope}>" +
    $"<h1 {Scope}><span {Scope}>Team Lotus</span>\n\t\t\t\t\tBlack and Gold Collection\n\t\t\t\t</h1></div></div></div></div>\n";

  private const string IntroMarkup =
    $"<div class=\"head\" {Scope}><div class=\"row justify-content-center\" {Scope}><div class=\"col-xl-9\" {Scope}>" +
    $"<h2 class=\"main-title text-center\" {Scope}><span {Scope}>COMING TO AUCTION</span></h2>\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tEVTARO Cars is honored to offer the Black and Gold Collection – the largest collection of Lotus\n" +
    "\t\t\t\thistoric racing cars and assets from the famous John Player Special Formula One era ever to\n" +
    "\t\t\t\tbe sold. The collection started in 2020, when Tom Hallsby - founder of Rivetline together\n" +
    "\t\t\t\twith Paul Orrick, owner of Kestrel Racing - had the idea to reunite all the assets from\n" +
    "\t\t\t\tthat successful period in time for Lotus.\n" +
    "\t\t\t</p>\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tNot only did Lotus win seven Constructors and six Driver World Championships during the\n" +
    "\t\t\t\tperiod, but it also started the era of sponsorship in Formula One. The black and gold cars, in\n" +
    "\t\t\t\ttheir John Player Special guise, were not only successful in racing, but they also initiated a\n" +
    "\t\t\t\tdistinctive brand image that after 50 years, is still globally recognized and respected.\n" +
    "\t\t\t</p>\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tOver the past four years, Hallsby has grown the collection through the acquisition of\n" +
    "\t\t\t\tthoughtfully-curated Lotus assets from across the world, completing the unique Black and Gold\n" +
    "\t\t\t\tCollection. The incredible Team Lotus Black and Gold Collection to be offered at auction at EVTARO\n" +
    "\t\t\t\tCars consists of more than 25 lots, including Grand Prix racing cars, race team transporters\n" +
    "\t\t\t\tfrom the period, as well as the Cessna 414A and Lotus Esprit personally owned by Colin\n" +
    "\t\t\t\tChapman.\n" +
    "\t\t\t</p></div></div></div>\n";

  private const string MonacoMarkup =
    $"<div class=\"head\" {Scope}><div class=\"row justify-content-center\" {Scope}><div class=\"col-xl-9\" {Scope}>" +
    $"<h2 class=\"main-title text-center mt-5\" {Scope}>\n" +
    $"\t\t\t\tThe Black and Gold Collection at <span {Scope}>Monaco Historique</span></h2>\n\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tMay 2024 saw us celebrate the 14th Grand Prix de Monaco Historique, where we were treated\n" +
    "\t\t\t\tto something truly spectacular.\n" +
    "\t\t\t</p>\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tOver the course of the weekend, we saw more than 200 gleaming vintage racing cars battle it\n" +
    "\t\t\t\tout, on the iconic streets of Circuit de Monaco.\n" +
    "\t\t\t</p>\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tThis was a particularly special weekend for EVTARO Cars, with five of these historic F1 cars coming\n" +
    "\t\t\t\tup for auction, all competing at the iconic Monégasque racing event.\n" +
    "\t\t\t</p>\n" +
    $"\t\t\t<p class=\"text-center\" {Scope}>\n" +
    "\t\t\t\tIt was a successful weekend allround. Highlights of the event included Nick Padmore securing\n" +
    "\t\t\t\tP2 in the Lotus 77 in Race E. In Race G, Marco Werner finished second in the Lotus 87, with\n" +
    "\t\t\t\tMichael Lyons achieving a third-place finish in the Lotus 92.\n" +
    "\t\t\t</p></div></div></div>\n";

  /// <summary>
  /// Array order is render order; ImageSource is handed to the Image component as its Src.
  /// </summary>
  private static readonly CarTeaser[] FeaturedCars =
  {
    new("1978", "LOTUS CESSNA", "414A JPS", "/Assets/Images/Landing/plane.jpg"),
    new("1979", "LOTUS ESPRIT", "S2 GOLD EDITION", "/Assets/Images/Landing/esprit.jpg"),
    new("1980", "LOTUS", "81", "/Assets/Images/Landing/car1.jpg"),
    new("2012", "LOTUS LOLA", "B12/80 – LMP2", "/Assets/Images/Landing/car2.jpg"),
  };

  /// <summary>
  /// Dereferenced with the null-forgiving operator in BuildHeadContent, so rendering relies on
  /// injection having set it.
  /// </summary>
  [Inject]
  private NavigationManager? NavManager { get; set; }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    // The title fragment adds the heading as text content, so it is encoded, unlike the markup
    // constants.
    builder.OpenComponent<PageTitle>(0);
    builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, PageHeading)));
    builder.CloseComponent();
    builder.AddMarkupContent(3, "\n\n");
    // The method group is cast to RenderFragment; HeadContent runs it with its own builder, so
    // sequence numbers there restart at 0.
    builder.OpenComponent<HeadContent>(4);
    builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildHeadContent);
    builder.CloseComponent();
    builder.AddMarkupContent(6, "\n\n");
    // The two sections use sequence ranges starting at 100 and 200, leaving room so they never
    // clash with the numbers 0–9 used here.
    BuildCollectionSection(builder);
    builder.AddMarkupContent(7, "\n\n");
    BuildSubscribeSection(builder);
    builder.AddMarkupContent(8, "\n\n\n\n");
    // The newsletter component follows the subscribe section and sits outside every element opened
    // above.
    builder.OpenComponent<Newsletter>(9);
    builder.CloseComponent();
  }

  /// <summary>
  /// Writes the static meta markup first, then builds the two tags whose content is only known at
  /// render time as real attribute frames.
  /// </summary>
  private void BuildHeadContent(RenderTreeBuilder head)
  {
    head.AddMarkupContent(0, HeadMetaMarkup);
    head.OpenElement(1, "meta");
    head.AddAttribute(2, "property", "og:url");
    // Uri is the absolute address of the current page, so og:url follows whatever route the page
    // was reached by.
    head.AddAttribute(3, "content", NavManager!.Uri);
    head.AddAttribute(4, Scope);
    head.CloseElement();
    head.AddMarkupContent(5, $"\n    <meta property=\"og:type\" content=\"website\" {Scope}>\n    ");
    head.OpenElement(6, "meta");
    head.AddAttribute(7, "property", "og:image");
    // BaseUri ends with a slash, so the relative asset path is appended without adding one.
    head.AddAttribute(8, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
    head.AddAttribute(9, Scope);
    head.CloseElement();
    head.AddMarkupContent(10, $"\n\t<link href=\"https://sbxcars.com/platinum\" rel=\"canonical\" {Scope}>");
  }

  /// <summary>
  /// Opens seven elements in total and closes all seven, and the closing order matters. The teaser
  /// list is closed before the Monaco text, so that text and the gallery sit after the list but
  /// still inside cars-container.
  /// </summary>
  private static void BuildCollectionSection(RenderTreeBuilder builder)
  {
    OpenScoped(builder, 100, "section", "collections");
    OpenScoped(builder, 103, "article");
    OpenScoped(builder, 106, "div", "container");
    builder.AddMarkupContent(109, LandingMarkup);
    OpenScoped(builder, 110, "div", "show-content");
    OpenScoped(builder, 113, "div", "cars-container");
    builder.AddMarkupContent(116, IntroMarkup);
    OpenScoped(builder, 117, "div", "row cars-list");
    // Separator whitespace goes only between teasers, so four cars give three separators. Each
    // iteration reuses the same sequence numbers, which is how a loop keeps stable frames for
    // diffing.
    for (var index = 0; index < FeaturedCars.Length; index++)
    {
      if (index > 0)
      {
        builder.AddMarkupContent(120, "\n\t");
      }

      BuildCar(builder, FeaturedCars[index]);
    }
    builder.CloseElement();
    builder.AddMarkupContent(140, "\n");
    builder.AddMarkupContent(141, MonacoMarkup);
    OpenScoped(builder, 142, "div", "mb-4");
    BuildGallery(builder);
    builder.CloseElement();
    // These five closes end, in order, cars-container, show-content, container, article and
    // section.
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }

  /// <summary>
  /// Opens three nested divs, adds the description markup and the image component, then closes all
  /// three, leaving the builder at the depth it found.
  /// </summary>
  private static void BuildCar(RenderTreeBuilder builder, CarTeaser car)
  {
    OpenScoped(builder, 121, "div", "col-lg-6");
    OpenScoped(builder, 124, "div", "car");
    OpenScoped(builder, 127, "div", "image");
    // The car fields are interpolated straight into raw markup, so any HTML characters in them
    // would be emitted unencoded.
    builder.AddMarkupContent(130,
      $"<div class=\"description\" {Scope}><div class=\"title\" {Scope}><span {Scope}>{car.Year}</span>\n" +
      $"\t\t\t\t\t\t<h2 class=\"heading-2\" {Scope}>{car.Name}</h2>\n" +
      $"\t\t\t\t\t\t<p {Scope}>{car.Model}</p></div></div>\n\t\t\t\t");
    builder.OpenComponent<Image>(131);
    builder.AddComponentParameter(132, "ClassName", "car-image");
    builder.AddComponentParameter(133, "Src", car.ImageSource);
    builder.CloseComponent();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }

  /// <summary>
  /// Configures a single-slide horizontal carousel that loops and shows pagination plus next and
  /// previous buttons; the slides come from BuildSlides.
  /// </summary>
  private static void BuildGallery(RenderTreeBuilder builder)
  {
    builder.OpenComponent<SwiperComponent>(150);
    builder.AddComponentParameter(151, "ClassName", "super-car-carousel gold-slider");
    builder.AddComponentParameter(152, "Name", "slideSuperCars");
    builder.AddComponentParameter(153, "SlidesPerView", 1);
    builder.AddComponentParameter(154, "Direction", "horizontal");
    builder.AddComponentParameter(155, "Loop", true);
    builder.AddComponentParameter(156, "HasPagination", true);
    builder.AddComponentParameter(157, "HasNextButton", true);
    builder.AddComponentParameter(158, "HasPrevButton", true);
    // ChildContent is attached with AddAttribute, whereas the other values here use
    // AddComponentParameter.
    builder.AddAttribute(159, "ChildContent", (RenderFragment)BuildSlides);
    builder.CloseComponent();
  }

  /// <summary>
  /// Emits slides 1 to GallerySlideCount in order, each wrapping one ImageSet.
  /// </summary>
  private static void BuildSlides(RenderTreeBuilder builder)
  {
    foreach (var number in Enumerable.Range(1, GallerySlideCount))
    {
      if (number > 1)
      {
        // Slide 1 gets no leading whitespace and slide 2 gets an extra newline, so 15 slides
        // produce 14 separators.
        builder.AddMarkupContent(0, number == 2 ? "\n\n\t\t" : "\n\t\t");
      }

      builder.OpenComponent<SwiperSlide>(1);
      // The foreach variable is a fresh variable each iteration, so each lambda keeps its own
      // slide number rather than the last one.
      builder.AddAttribute(2, "ChildContent", (RenderFragment)(slide => BuildSlideImage(slide, number)));
      builder.CloseComponent();
    }
  }

  private static void BuildSlideImage(RenderTreeBuilder builder, int number)
  {
    // For number 3 this gives "/Assets/Images/Banners/gold/3.jpg", and the srcset adds
    // "/Assets/Images/Banners/gold/3-2x.jpg 2x" for high-density screens.
    var source = $"/Assets/Images/Banners/gold/{number}.jpg";

    builder.OpenComponent<ImageSet>(0);
    builder.AddComponentParameter(1, "ClassName", "super-car-image");
    builder.AddComponentParameter(2, "Src", source);
    builder.AddComponentParameter(3, "SrcSet", $"{source} 1x, /Assets/Images/Banners/gold/{number}-2x.jpg 2x");
    builder.AddComponentParameter(4, "Alt", "TEAM LOTUS");
    builder.AddComponentParameter(5, "Width", "100%");
    builder.CloseComponent();
  }

  /// <summary>
  /// Opens six nested elements and closes all six after the form component, passing a fixed form id
  /// and form name to NewsletterForm.
  /// </summary>
  private static void BuildSubscribeSection(RenderTreeBuilder builder)
  {
    OpenScoped(builder, 200, "section");
    OpenScoped(builder, 203, "div", "container");
    OpenScoped(builder, 206, "div", "row");
    OpenScoped(builder, 209, "div", "col-12");
    OpenScoped(builder, 212, "div", "subscribe");
    OpenScoped(builder, 215, "div", "form");
    builder.AddMarkupContent(218, $"<h4 {Scope}>Subscribe <span {Scope}>now</span></h4>\n\t\t\t\t\t\t");
    builder.AddMarkupContent(219, $"<p {Scope}>For bidding interests and preview attendance, please subscribe to our newsletter.</p>\n\t\t\t\t\t\t");
    builder.OpenComponent<NewsletterForm>(220);
    builder.AddComponentParameter(221, "Id", "newsletter-black-and-gold");
    builder.AddComponentParameter(222, "ClassName", "landing-subscribe");
    builder.AddComponentParameter(223, "FormName", "BlackAndGold");
    builder.CloseComponent();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }

  /// <summary>
  /// Uses three sequence numbers (sequence, +1 for the class, +2 for the scope attribute), which is
  /// why callers space their openings three apart. With no class, sequence+1 stays unused. The
  /// element is left open, and the caller must close it.
  /// </summary>
  private static void OpenScoped(RenderTreeBuilder builder, int sequence, string elementName, string? className = null)
  {
    builder.OpenElement(sequence, elementName);
    if (className != null)
    {
      builder.AddAttribute(sequence + 1, "class", className);
    }
    builder.AddAttribute(sequence + 2, Scope);
  }

  /// <summary>
  /// An immutable positional record holding the four strings shown for one teaser card.
  /// </summary>
  private sealed record CarTeaser(string Year, string Name, string Model, string ImageSource);
}
