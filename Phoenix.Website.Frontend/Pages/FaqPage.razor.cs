/*
 * Renders a static FAQ page from three hard-coded question lists, with a text search over them.
 * BuildRenderTree emits, in order, the head metadata, a side navigation menu whose three callbacks
 * jump to in-page anchors, and a search box whose ValueChanged callback feeds
 * HandleSearchInputAsync. That handler sets searching and replaces searchedFAQs. On the next
 * render those two fields decide whether the grouped lists, a flat results list or a no-match
 * message appear. The anchor ids written into the grouped lists are the same constants the
 * navigation handlers put in the URL fragment, so both sides must stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Shared.Dtos.FAQ;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// The router serves this component at /faq and wraps its output in FaqLayout; the class builds its
/// markup by hand in BuildRenderTree rather than from a template.
/// </summary>
[Layout(typeof(FaqLayout))]
[Route("/faq")]
public class FaqPage : ComponentBase, IPageAssemblyMarker
{
    /// <summary>
    /// Injected properties are set before the first render, so BuildRenderTree can read Uri and
    /// BaseUri directly. The three click handlers also use it to read the current address and to
    /// navigate.
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    [Inject]
    private IJSRuntime JS { get; set; }
    
    /// <summary>
    /// The first group on the page, shown under the "general" anchor. Each Answer is a raw string
    /// holding inline HTML tags and attributes, and the search matches against that raw text, tags
    /// included. For example, a query of "href" matches every entry whose answer carries a link,
    /// even though that word is never shown as text.
    /// </summary>
    private List<FaqDto> generalFAQs = new()
    {
        new()
        {
            // Question is also the key that DistinctBy uses in HandleSearchInputAsync. If two
            // entries in any of the three lists share the same question text, only the first one
            // in search order survives in the results.
            Question = "What is EVTARO Cars?",
            Answer = "EVTARO Cars is a premium online auction platform created by <a href=\"https://redline-studio.example/\" target=\"_blank\">Redline Studio (RS)</a>. Since 2017, Redline Studio has specialized in finding and filming the world’s rarest cars, and has  built a network of global collectors, dealers and car manufacturers. EVTARO Cars connects all these buyers and sellers from around the world on one platform. RS has more than 115 million followers and generates more than 2 billion views monthly across its social channels, which will help you find the right buyer for your car. You can buy and sell cars globally on EVTARO Cars."
        },
        new()
        {
            Question = "How do I create a EVTARO Cars account?",
            Answer = "<a href=\"?sign-up\" target=\"_blank\">Click here</a> to create an EVTARO Cars account. You will be asked to provide your name, email address, phone number, and create a username of your choice. Once you have signed up, you can search current auction listings, save, and follow your favorite auctions. You can also participate in the comments section of any auction. If you would like to bid on a vehicle, you will have to create a Registered Bidders account."
        },
        new()
        {
            Question = "Do I need an EVTARO Cars account?",
            Answer = "You are welcome to browse our website without an account. However, if you wish to buy, sell, or comment, we ask that you join the EVTARO Cars Community and create an account <a href=\"/?sign-up\">here.</a>"
        },
        new()
        {
            Question = "How do I register to bid?",
            Answer = "You will have the opportunity to register to bid at the same time that you create an account. If you already have an account, you can either manually provide your bidding credentials directly in your profile or simply click Place A Bid on any live auction to be prompted to complete your registration. You will be prompted to provide a credit card, billing address, and phone number. After completing bidder registration, we invite you to participate in our <a href=\"/live-auctions\" target=\"_blank\">live auctions</a>."
        },
        new()
        {
            Question = "What is the difference between an EVTARO Cars account and a registered bidder?",
            Answer = "<div class=\"faq-list\"><ul><li><strong>EVTARO Cars Member</strong> Accounts can save listings, comment on live auctions, and access EVTARO news and events.</li><li><strong>Registered Bidders</strong> can arrange in-person inspections, and bid on <a href=\"/live-auctions\" target=\"_blank\">live auctions.</a></li></ul></div>"
        },
        new()
        {
            Question = "I forgot my password.",
            Answer = "Click the “sign in'' button at the top right corner of the page. When the sign-in window pops up, click “Forgot password?”. Enter the email address associated with your account. A recovery link will be sent where you can enter a new password. If you do not see this in your inbox within a few minutes, be sure to check your spam folder. This link expires in 24 hours. If you require further assistance, contact us <a href=\"/contact-us\" target=\"_blank\">here</a>."
        },
        new()
        {
            Question = "Are comments monitored or moderated?",
            Answer = "Yes. EVTARO Cars monitors all interactions in the comment section. Personal attacks, bad language, repetitive arguments, and unnecessary off-topic commentary can be edited or deleted at EVTARO Cars’ discretion. Repeat offenders will be banned from EVTARO Cars."
        },
        new()
        { 
            Question = "Are there any import / export or VAT, sales taxes?",
            Answer = "The buyer is usually responsible for transportation costs and any applicable sales, VAT or import taxes, depending on where you buy the car. Please check your country’s import/export restrictions, taxes, shipping costs, and insurance requirements before submitting an auction vehicle or bidding. If your country is missing from the list below, please search for your local government regulations online. <br/><br/><ul><li>For USA please check <a href=\"https://www.cbp.gov/trade/basic-import-export/importing-car\" target=\"_blank\">here</a>.<br/><br/></li><li>For EU please check <a href=\"https://europa.eu/youreurope/citizens/vehicles/registration/registration-abroad/index_en.htm\" target=\"_blank\">here</a>.<br/><br/></li><li>For UK please check <a href=\"https://gov.uk/importing-vehicles-into-the-uk/paying-vat-and-duty\" target=\"_blank\">here</a>.<br/><br/></li><li>For Saudi Arabia please check <a href=\" https://zatca.gov.sa/en/RulesRegulations/Taxes/Pages/customs_individual/import-vehicles.aspx#:~:text=%2D%20it%20is%20permitted%20to%20import%20used%20light%20vehicles%20that%20do,Saudi%20riyals%2C%20based%20on%20Ministerial\" target=\"_blank\">here</a>.<br/><br/></li><li>For United Arab Emirates check <a href=\"https://www.dubaicustoms.gov.ae/en/eservices/servicesforindividuals/pages/clearanceofpersonaleffects.aspx\" target=\"_blank\">here</a>.<br/><br/></li><li>For Switzerland check <a href=\"https://www.bazg.admin.ch/bazg/en/home/information-individuals/road-vehicles-and-watercraft/importation-into-switzerland/vehicles--cars-.html\" target=\"_blank\">here</a>.<br/><br/></li><li>For Japan check <a href=\"https://www.customs.go.jp/english/c-answer_e/imtsukan/1109_e.htm\" target=\"_blank\">here</a>.<br/><br/></li><li>For Canada check <a href=\"https://tc.canada.ca/en/road-transportation/importing-vehicle\" target=\"_blank\">here</a>.<br/><br/></li><li>For Australia check <a href=\"https://abf.gov.au/importing-exporting-and-manufacturing/importing/how-to-import/types-of-imports/importing-a-motor-vehicle\" target=\"_blank\">here</a>.<br/><br/></li><li>For South Korea <a href=\"https://www.customs.go.kr/english/cm/cntnts/cntntsView.do?mi=10804&cntntsId=5505\" target=\"_blank\">here</a>.</li></ul>"
        },
    };
    
    /// <summary>
    /// Rendered second on the page under the "selling" anchor, but concatenated last when
    /// searching. In a results list, seller matches therefore come after buyer matches. Entry order
    /// in the list is the display order within its group.
    /// </summary>
    private List<FaqDto> sellerFAQs = new()
    {
        new()
        { 
            Question = "Why should I sell with EVTARO Cars?",
            Answer = "With more than 115 million followers, Redline Studio offers the world’s largest engaged automotive community. This ensures the maximum exposure for your listing is achieved, to find as many buyers as possible. This platform is the only digital auction platform to focus on the premium vehicle sector, meaning your car will only be placed alongside similarly exclusive cars."
        },
        
        new()
        { 
            Question = "How much does it cost to sell with EVTARO Cars?",
            Answer = "EVTARO Cars provides 3 Sales packages:<br/>Standard <strong>$250</strong> <br/>Premium <strong>$950</strong> <br/><strong>White Glove</strong> call EVTARO <br/>Visit our <a href=\"/sell-your-vehicle\" target=\"_blank\">Sell Page</a> to learn more"
        },
        new()
        { 
            Question = "Who can sell on EVTARO Cars?",
            Answer = "We accept listings from all over <a href=\"/sell-your-vehicle\" target=\"_blank\">the world.</a>"
        },
        new()
        { 
            Question = "How do I submit my car for auction?",
            Answer = "To submit your car for sale, go to the “Sell” link at the top of the page and select which package suits your needs. You’ll be asked to provide some basic details about the car. Please be sure to have the Year, Make, Model, VIN (Vehicle Identification Number) and anything else we should know about your vehicle prepared before you begin the application process. Please include photos of the car, inside and out, and click “Submit.” Our auction team will get back to you after reviewing your submission."
        },
        new()
        { 
            Question = "Do I need to send my car anywhere after listing it on EVTARO Cars?",
            Answer = "No, your car can stay where it currently is. If a buyer requests to view your car in person, a viewing can be arranged at a location convenient to you."
        },
        new()
        { 
            Question = "How can I help maximize my sale price?",
            Answer = "1) High-quality images are essential to an online presentation. We recommend using our professional photography services. <br/>2) Provide us with comprehensive, detailed, and transparent information about your vehicle, including invoices, service history, repairs and anything else a prospective buyer would want to know.  <br/>3) Be engaged with your auction by providing thoughtful responses in the comment section of your listing. "
        },
        new()
        {
            Question = "Can you help with photography?",
            Answer = "Yes. Professional photos are a critical part of online sales. This is why we offer a professional photography service package. Please <a href=\"/contact-us\" target=\"_blank\">contact us</a> if you have any questions or require help with our photography services. For a more detailed view on what photography we require, please follow the <a href=\"https://static.sbxcars.example/Photo_Guide_EVTARO_Cars.pdf\" target=\"_blank\">link</a> to our photo guide."
        },
        new()
        { 
            Question = "Can I add a video to my listing? ",
            Answer = "Yes. We can use any YouTube links you supply as part of your EVTARO Cars auction presentation. Videos are considered a very effective sales tool for online sales. Prospective buyers will often request:<br/><br/>1) Exterior walk-around of the vehicle <br/>2) Engine cold-start <br/>3) Driving video depicting the interior, dash, and driving performance <br/>4) Notable features in action (e.g., convertible top or active aerodynamics)."
        },
        new()
        { 
            Question = "Who writes the auction description?",
            Answer = "We do. Our team of professional writers will craft an auction description based on the information you provide on the <a href=\"/sell-your-vehicle\" target=\"_blank\">the submission form.</a> The more details you can provide, the better we can describe your vehicle. You will have the opportunity to request final adjustments before your listing goes <a href=\"/live-auctions\" target=\"_blank\">live.</a>"
        },
        new()
        { 
            Question = "How do I contact EVTARO Cars about my auction listing?",
            Answer = "Once you submit your listing, an EVTARO specialist will be in touch with you and will be your main point of contact from start to finish."
        },
        new()
        { 
            Question = "What’s an auction reserve?",
            Answer = "Auction Reserve is the minimum price you will accept for the sale of your vehicle. You may lower your auction reserve at any time during the live auction. The reserve price is not public and only when a bid is made that meets or exceeds the reserve will the auction display change to: “Reserve Met”. If a car is offered at no reserve, the auction will display: “No Reserve”."
        },
        new()
        { 
            Question = "Can I set a reserve price on my auction?",
            Answer = "Yes. During the submission process, you will be asked if you wish to sell your vehicle with or without a reserve price. If you are unsure, we can help determine a suitable auction reserve or advise if the car might benefit from a no reserve auction. No reserve listings will attract a higher number of bidders, because they know the car is guaranteed to sell."
        },
        new()
        { 
            Question = "Can I choose when my auction starts/finishes?",
            Answer = "EVTARO Cars maintains a carefully curated auction calendar designed to maximize results for each auction. Upon listing approval, we will work with you to determine the best date and time slot for your car to go live. For the duration of the auction, you may need to respond to specific questions in the comment section about your vehicle. If possible, we recommend making yourself available during the close of the auction to instill bidder confidence through participation."
        },
        new()
        { 
            Question = "How long does an auction last?",
            Answer = "EVTARO Cars hosts online auctions for 7 or 14 days, unless otherwise noted."
        },
        new()
        { 
            Question = "Can I edit my auction once it is live?",
            Answer = "EVTARO Cars is not able to edit auctions once they go live on our platform. Once you are satisfied with the car’s presentation, we ask that you approve the listing through your user dashboard. Once live, if any part of the description prompts specific questions in the comments, you can answer/clarify those questions within the comments section."
        },
        new()
        { 
            Question = "How should I respond to comments/questions during the auction?",
            Answer = "We recommend engaging positively with the EVTARO community. You can begin your sale by introducing yourself via comment to provide a little bio or background on the car. By being helpful and providing prompt and positive engagement, you can set the tone of the auction, which will translate to more confident bidders."
        },
        new()
        { 
            Question = "Once consigned, can I sell my car outside the EVTARO Cars platform?",
            Answer = "Once you sign an EVTARO Cars “Seller’s Agreement” and agree to our Terms & Conditions, your vehicle is for sale exclusively through the EVTARO Cars auction platform. Any attempt to sell the vehicle off platform before or during the auction will result in a cancellation of the auction and account suspension. Please <a href=\"/contact-us\" target=\"_blank\">contact us</a> if there are extenuating circumstances."
        },
        new()
        { 
            Question = "My car is sold, how do I get paid?",
            Answer = "EVTARO Cars will connect the buyer and seller via email to arrange payment and finalize the sale. The winning Bidder and Seller will receive further instructions and an outline of the next steps. Wire transfers or cashier’s checks for payment are common methods of payment. However, it is at the sole discretion of the Buyer and Seller to coordinate the payment process. "
        },
        new()
        {
            Question = "What happens if the reserve is not met / the car does not sell?",
            Answer = "In the event that reserve is not met, we will reach out to the highest bidder to facilitate a post-sale agreement."
        },
        new()
        {
            Question = "How long do you keep past auctions available for review?",
            Answer = "All previous auctions will remain permanently available to view."
        },
        new()
        { 
            Question = "Still have questions about selling? ",
            Answer = "Please get in touch with us by <a href=\"/contact-us\" target=\"_blank\">email.</a>"
        },
    };
    
    /// <summary>
    /// Rendered third on the page under the "buying" anchor, but concatenated second when
    /// searching. Its matches appear ahead of seller matches in the results.
    /// </summary>
    private List<FaqDto> buyerFAQs = new()
    {
        new()
        { 
            Question = "Who can bid on EVTARO Cars?",
            Answer = "Only Registered Bidders can bid on auction lots. EVTARO Cars can accommodate buyers from around the globe and accepts most recognized forms of currency. If you have a specific question about a country or payment method, please <a href=\"/contact-us\" target=\"_blank\">contact us</a>. It is important to note that, as a potential buyer, you will be responsible for shipping logistics, taxes, and registration costs in your country or state."
        },
        new()
        { 
            Question = "How do I contact a seller privately for a scheduled inspection?",
            Answer = "To contact a seller, you must first become a registered bidder. Once registered, you can contact the seller privately through the auction description page for the seller’s vehicle. Click the “Schedule Inspection” link next to the seller’s name to send a private message. It is against EVTARO terms to disclose the reserve at any time. Please ask any general questions regarding the car in the Comments section of the auction, which benefits the entire EVTARO Cars community."
        },
        new()
        { 
            Question = "What are your fees?",
            Answer = "Our Buyer's Fee, also known as a \"Buyer's Premium,\" is 5% of the final auction sale price with no upper limit. This fee is in addition to the amount paid to the seller. Up to $10,000 of the Buyer's Fee will be automatically charged to your payment card on file,  with the remaining balance invoiced directly.  You may opt to pay the entire fee via invoice in place of using your payment card on file"
        },
        new()
        { 
            Question = "What are the minimum bidding increments?",
            Answer = "The minimum bidding increments are:<br/><br/><strong>$500</strong> minimum increments to <strong>$100,000 USD</strong><br/><strong>$1,000</strong> minimum increments from <strong>$100,001</strong> to <strong>$1,000,000 USD</strong><br/><strong>$5,000</strong> minimum increments after reaching the <strong>$1,000,000 USD</strong> threshold.<br/>Bidders are welcome to create custom increments that exceed these figures."
        },
        new()
        { 
            Question = "Do you offer absentee (automatic) bidding?",
            Answer = "Yes. We offer absentee bidding as an option. This is for those who might not be available for the close of an important auction. You will need to choose a starting bid, a bidding increment, and a maximum bid. Please note that entering a maximum bid threshold locks in that commitment, and once the maximum bid is chosen, it cannot be reduced."
        },
        new()
        {
            Question = "How do I cancel my bid?",
            Answer = "We cannot permit bid cancellations for any reason, so please confirm your offer is correct and you have everything you will require in place to complete the purchase. "
        },
        new()
        { 
            Question = "How does the bidding process work?",
            Answer = "We will place a temporary hold of $500 on your payment card when you make an initial auction bid.  If you win the auction, this hold will be converted to a charge and applied towards the buyer's fee. This policy is in place to confirm that every bid reflects genuine intent to purchase. If you do not win the auction, the hold will be released, and no charge will be made."
        },
        new()
        { 
            Question = "If I do not win, when is the credit card hold released?",
            Answer = "EVTARO Cars will immediately cancel and release all payment holds upon the conclusion of the auction. Typically, credit card companies release a hold in two to three business days. Some banks may take seven business days. The hold release will depend on your bank or financial institution. Please contact your card issuer directly with any questions about the timeline and process."
        },
        new()
        { 
            Question = "I’ve won the auction, what happens next?",
            Answer = "Upon the close of a successful auction, we will process our fee to the buyer and connect the buyer and seller via email to finalize sale details. Please reach out to EVTARO Cars if you need assistance at any point during the process. <a href=\"/contact-us\" target=\"_blank\">Contact us.</a>"
        },
        new()
        { 
            Question = "What currencies does EVTARO Cars permit?",
            Answer = "Our platform is designed to allow bidding in all major currencies. The currency used for each auction will be determined by the location of the car. "
        },
        new()
        { 
            Question = "Shipping",
            Answer = "Buyers are invited to arrange their own preferred transportation method or <a href=\"/contact-us\" target=\"_blank\">contact us</a> for help. Shipping arrangements and any associated costs are the sole responsibility of the buyer. We recommend insuring your vehicle prior to transport. "
        },
        new()
        { 
            Question = "Does EVTARO Cars protect against sniper bids?",
            Answer = "If we detect last-second bids, or “sniper bids”, EVTARO Cars will extend the bidding for two minutes. We want everyone to have an equal opportunity to make their best bid and win the vehicle."
        },
        new()
        { 
            Question = "Still have questions about buying?",
            Answer = "Please get in <a href=\"/contact-us\" target=\"_blank\">touch</a> with us."
        }
    };

    /// <summary>
    /// Holds the hits of the latest non-blank query. It is empty in two cases: when no search is
    /// active, and when the active search matched nothing. Only the searching flag tells these
    /// cases apart.
    /// </summary>
    private List<FaqDto> searchedFAQs = new();

    /// <summary>
    /// True only while the last value from the search box had at least one non-whitespace
    /// character. Combined with an empty searchedFAQs, it triggers the no-match message.
    /// </summary>
    private bool searching;
    /// <summary>
    /// Each of these three ids is used twice: as the id of an anchor element in BuildRenderTree,
    /// and as the URL fragment built by the matching click handler. Renaming one without the other
    /// would leave the menu pointing at an id that no element has.
    /// </summary>
    private const string generalQuestionsId = "general";
    private const string sellerQuestionsId = "selling";
    private const string buyerQuestionsId = "buying";

    /// <summary>
    /// Builds the whole page on each render. The integer passed to each builder call is a sequence
    /// number that the renderer uses to diff one render against the next. Each number belongs to
    /// one fixed position in this method and must not move to a different call. Inside loops the
    /// same number repeats for every item: 58, 72, 86 and 100 mark the ExpandingArea in the results
    /// list and in the three group lists. New frames need numbers not already used here. Every
    /// element also carries the same valueless b-xolsvhf9uh attribute, and new elements should
    /// carry it too, to match the rest.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // PageTitle takes its text through a ChildContent fragment, so the title is passed as a
        // RenderFragment lambda rather than as a plain string parameter.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, "EVTARO Cars | FAQ");
        }));
        builder.CloseComponent();
        // Whitespace-only markup between components. It only affects the emitted text layout, but
        // it keeps its own sequence number like any other frame.
        builder.AddMarkupContent(3, "\n\n");

        // HeadContent sends its child content into the document head, which is how the meta and
        // link tags below end up there rather than in the page body.
        builder.OpenComponent<HeadContent>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(headBuilder =>
        {
            // The fixed tags go in as one raw markup string, because nothing in them changes
            // between renders. Values computed at render time cannot be placed in this string, so
            // og:url and og:image are built below as separate elements.
            headBuilder.AddMarkupContent(6, "<meta property=\"og:title\" content=\"EVTARO Cars | FAQ\" b-xolsvhf9uh>\n\t<meta property=\"og:description\" content=\"EVTARO Cars Frequently Asked Questions. Find the answers to all your questions regarding auctions, buying, or selling a car.\" b-xolsvhf9uh>\n\t<meta name=\"description\" content=\"EVTARO Cars Frequently Asked Questions. Find the answers to all your questions regarding auctions, buying, or selling a car.\" b-xolsvhf9uh>\n\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-xolsvhf9uh>\n    ");
            headBuilder.OpenElement(7, "meta");
            headBuilder.AddAttribute(8, "property", "og:url");
            // Reads the current absolute address at render time, so the tag reflects whatever
            // address the page has when it is rendered, unlike the fixed canonical link below.
            headBuilder.AddAttribute(9, "content", NavigationManager.Uri);
            // The two-argument AddAttribute form writes an attribute with no value, matching the
            // bare b-xolsvhf9uh on the raw markup tags.
            headBuilder.AddAttribute(10, "b-xolsvhf9uh");
            headBuilder.CloseElement();
            headBuilder.AddMarkupContent(11, "\n    <meta property=\"og:type\" content=\"website\" b-xolsvhf9uh>\n    ");
            headBuilder.OpenElement(12, "meta");
            headBuilder.AddAttribute(13, "property", "og:image");
            // BaseUri ends with a slash, so plain concatenation gives a well-formed absolute path.
            // For example, a base of host/app/ yields
            // host/app/Assets/Favicon/og-image-1200x630.png.
            headBuilder.AddAttribute(14, "content", NavigationManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
            headBuilder.AddAttribute(15, "b-xolsvhf9uh");
            headBuilder.CloseElement();
            // The canonical link is fixed text, so it stays the same however the page was reached,
            // fragment or not.
            headBuilder.AddMarkupContent(16, "\n\t<link href=\"https://sbxcars.example/faq\" rel=\"canonical\" b-xolsvhf9uh>");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(17, "\n\n");

        // Opens the outer section and the row, which stay open until the four CloseElement calls
        // at the end of the method. The navigation column in between is opened and closed on its
        // own.
        builder.OpenElement(18, "section");
        builder.AddAttribute(19, "class", "faq-page");
        builder.AddAttribute(20, "b-xolsvhf9uh");

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "row");
        builder.AddAttribute(23, "b-xolsvhf9uh");

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "col-sm-3");
        builder.AddAttribute(26, "b-xolsvhf9uh");
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "navmenu-wrapper");
        builder.AddAttribute(29, "b-xolsvhf9uh");
        // The menu gets one callback per group. Creating each EventCallback with this as the
        // receiver means the page is the component notified when the menu invokes it. With the
        // Bootstrap classes d-none d-sm-flex, the menu is hidden on extra-small screens and shown
        // as flex from the sm breakpoint up.
        builder.OpenComponent<FaqNavMenu>(30);
        builder.AddComponentParameter(31, "ClassName", "d-none d-sm-flex");
        builder.AddComponentParameter(32, "OnGeneralClick", EventCallback.Factory.Create(this, HandleGeneralClick));
        builder.AddComponentParameter(33, "OnSellerClick", EventCallback.Factory.Create(this, HandleSellerClick));
        builder.AddComponentParameter(34, "OnBuyerClick", EventCallback.Factory.Create(this, HandleBuyerClick));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(35, "\n\t\t");

        // The content column and its page container stay open past the search branch below. They
        // are closed by the first two of the final four CloseElement calls.
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "col-sm-9 col-xl-6");
        builder.AddAttribute(38, "b-xolsvhf9uh");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "page-container sub-section-container pb-xl-3");
        builder.AddAttribute(41, "b-xolsvhf9uh");

        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "sub-section-head mb-4");
        builder.AddAttribute(44, "b-xolsvhf9uh");
        builder.AddMarkupContent(45, "<div class=\"head\" b-xolsvhf9uh><h1 b-xolsvhf9uh>Frequently Asked <span b-xolsvhf9uh>Questions</span></h1>\n\t\t\t\t\t\t<p class=\"pt-0 mb-3\" b-xolsvhf9uh>Find answers to all your questions regarding auctions, buying, or selling a car.</p></div>\n\t\t\t\t\t");
        // Every value that SearchInput reports through ValueChanged goes straight to
        // HandleSearchInputAsync. SearchInputTestId gives the search box a fixed identifier.
        builder.OpenComponent<SearchInput>(46);
        builder.AddComponentParameter(47, "ClassName", "search");
        builder.AddComponentParameter(48, "Placeholder", "Search for an answer");
        builder.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<string>(this, HandleSearchInputAsync));
        builder.AddComponentParameter(50, "SearchInputTestId", "search-input");
        builder.CloseComponent();
        // The message needs both conditions. A blank query also leaves searchedFAQs empty, but
        // then searching is false and the grouped lists show instead. The message sits inside the
        // sub-section-head div, so it appears directly under the search box.
        if (searching && !searchedFAQs.Any())
        {
            builder.AddMarkupContent(51, "<div class=\"no-questions-found\" b-xolsvhf9uh><h3 class=\"heading-3 title\" b-xolsvhf9uh>No matching questions found</h3>\n\t\t\t\t\t\t\t<p b-xolsvhf9uh>Please try another query</p></div>");
        }
        // Closes sub-section-head. The branches below render as siblings of that div inside the
        // page container.
        builder.CloseElement();

        // Non-empty results replace all three grouped articles rather than being shown alongside
        // them. The grouped view comes back only when the results list is empty again.
        if (searchedFAQs.Any())
        {
            builder.OpenElement(52, "article");
            builder.AddAttribute(53, "b-xolsvhf9uh");
            builder.AddMarkupContent(54, "<h2 class=\"results\" b-xolsvhf9uh>Results found:</h2>\n\t\t\t\t\t\t");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "article-list");
            builder.AddAttribute(57, "b-xolsvhf9uh");
            // Each result becomes one ExpandingArea with the question as Title and the raw answer
            // string as Text. No key is set, so between renders the items are matched by position:
            // a new query that reorders results reuses the existing components in place.
            foreach (var faq in searchedFAQs)
            {
                builder.OpenComponent<ExpandingArea>(58);
                builder.AddComponentParameter(59, "Title", faq.Question);
                builder.AddComponentParameter(60, "Text", faq.Answer);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // Each group, its anchor included, is skipped when its list is empty. None of the
            // three lists is changed after construction, so as written all three groups render
            // whenever there are no search results.
            if (generalFAQs.Any())
            {
                builder.OpenElement(61, "article");
                builder.AddAttribute(62, "b-xolsvhf9uh");
                // An empty anchor carrying the "general" id. It is the target of the fragment that
                // HandleGeneralClick navigates to, and it sits before the group heading.
                builder.OpenElement(63, "a");
                builder.AddAttribute(64, "class", "invisible-anchor");
                builder.AddAttribute(65, "id", generalQuestionsId);
                builder.AddAttribute(66, "b-xolsvhf9uh");
                builder.CloseElement();
                builder.AddMarkupContent(67, "\n\t\t\t\t\t\t\t");
                builder.AddMarkupContent(68, "<div class=\"head\" b-xolsvhf9uh><h2 b-xolsvhf9uh><span b-xolsvhf9uh>General</span> Questions</h2>\n\t\t\t\t\t\t\t\t<p class=\"p-0 mb-0\" b-xolsvhf9uh>General questions about the auction on EVTARO Cars</p></div>\n\t\t\t\t\t\t\t");
                builder.OpenElement(69, "div");
                builder.AddAttribute(70, "class", "article-list");
                builder.AddAttribute(71, "b-xolsvhf9uh");
                // Renders every general entry in list order, reusing sequence numbers 72 to 74 for
                // each item.
                foreach (var faq in generalFAQs)
                {
                    builder.OpenComponent<ExpandingArea>(72);
                    builder.AddComponentParameter(73, "Title", faq.Question);
                    builder.AddComponentParameter(74, "Text", faq.Answer);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            // Same structure as the general group, with sequence numbers 75 to 88 and the
            // "selling" anchor id.
            if (sellerFAQs.Any())
            {
                builder.OpenElement(75, "article");
                builder.AddAttribute(76, "b-xolsvhf9uh");
                // The anchor id comes from sellerQuestionsId, the same constant HandleSellerClick
                // appends to the URL.
                builder.OpenElement(77, "a");
                builder.AddAttribute(78, "class", "invisible-anchor");
                builder.AddAttribute(79, "id", sellerQuestionsId);
                builder.AddAttribute(80, "b-xolsvhf9uh");
                builder.CloseElement();
                builder.AddMarkupContent(81, "\n\t\t\t\t\t\t\t");
                builder.AddMarkupContent(82, "<div class=\"head\" b-xolsvhf9uh><h2 b-xolsvhf9uh><span b-xolsvhf9uh>Seller</span> Questions</h2>\n\t\t\t\t\t\t\t\t<p class=\"p-0 mb-0\" b-xolsvhf9uh>Learn everything you need to know as a seller on EVTARO Cars</p></div>\n\t\t\t\t\t\t\t");
                builder.OpenElement(83, "div");
                builder.AddAttribute(84, "class", "article-list");
                builder.AddAttribute(85, "b-xolsvhf9uh");
                foreach (var faq in sellerFAQs)
                {
                    builder.OpenComponent<ExpandingArea>(86);
                    builder.AddComponentParameter(87, "Title", faq.Question);
                    builder.AddComponentParameter(88, "Text", faq.Answer);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            // Same structure again, with sequence numbers 89 to 102 and the "buying" anchor id. It
            // is the last group on the page.
            if (buyerFAQs.Any())
            {
                builder.OpenElement(89, "article");
                builder.AddAttribute(90, "b-xolsvhf9uh");
                // The anchor id comes from buyerQuestionsId, the same constant HandleBuyerClick
                // appends to the URL.
                builder.OpenElement(91, "a");
                builder.AddAttribute(92, "class", "invisible-anchor");
                builder.AddAttribute(93, "id", buyerQuestionsId);
                builder.AddAttribute(94, "b-xolsvhf9uh");
                builder.CloseElement();
                builder.AddMarkupContent(95, "\n\t\t\t\t\t\t\t");
                builder.AddMarkupContent(96, "<div class=\"head\" b-xolsvhf9uh><h2 b-xolsvhf9uh><span b-xolsvhf9uh>Buyer</span> Questions</h2>\n\t\t\t\t\t\t\t\t<p class=\"p-0 mb-0\" b-xolsvhf9uh>Learn everything you need to know as a buyer on EVTARO Cars</p></div>\n\t\t\t\t\t\t\t");
                builder.OpenElement(97, "div");
                builder.AddAttribute(98, "class", "article-list");
                builder.AddAttribute(99, "b-xolsvhf9uh");
                foreach (var faq in buyerFAQs)
                {
                    builder.OpenComponent<ExpandingArea>(100);
                    builder.AddComponentParameter(101, "Title", faq.Question);
                    builder.AddComponentParameter(102, "Text", faq.Answer);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        // Closes, in order, the page container, the content column, the row and the outer section.
        // These are the elements still open at this point in the method.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Takes the raw text from the search box and recomputes searchedFAQs from scratch on every
    /// call. Nothing is narrowed down from the previous results, so deleting characters widens the
    /// hit set again.
    /// </summary>
    private async Task HandleSearchInputAsync(string searchInput)
    {
        // Null, empty or whitespace-only input counts as no search. For example, "   " sets
        // searching to false and shows the grouped lists again.
        searching = string.IsNullOrWhiteSpace(searchInput) is false;

        if (searching is false)
        {
            // Replacing the list with an empty one is what brings back the grouped view, since
            // BuildRenderTree renders grouped lists whenever searchedFAQs is empty.
            searchedFAQs = new();
            // Queues a render so the page immediately drops the results or no-match view.
            StateHasChanged();
            return;
        }

        // Keeps an entry when either its question or its answer contains the input, ignoring case
        // under the invariant culture, so "vat" matches "VAT". The input is not trimmed: " bid"
        // with a leading space matches only where a space comes before "bid". The lists are joined
        // in the order general, buyer, seller, unlike the render order. For example, "reserve"
        // lists the buyer entry on contacting a seller, whose answer mentions the reserve, before
        // the seller entries about reserves. DistinctBy then keeps the first entry for each
        // question text.
        searchedFAQs = generalFAQs.Concat(buyerFAQs).Concat(sellerFAQs).Where(faq => faq.Question.Contains(searchInput, System.StringComparison.InvariantCultureIgnoreCase) || faq.Answer.Contains(searchInput, System.StringComparison.InvariantCultureIgnoreCase)).DistinctBy(faq => faq.Question).ToList();
        // Queues a render so the results list or the no-match message replaces the previous view.
        StateHasChanged();
    }
    
    /// <summary>
    /// Removes any existing fragment from the current address and appends the general anchor id.
    /// For example, .../faq#selling becomes .../faq#general instead of .../faq#selling#general. The
    /// page address stays the same and only the fragment changes.
    /// </summary>
    private void HandleGeneralClick()
    {
        // IndexOf returns -1 when the address has no '#'. The address is then used as is;
        // otherwise Substring keeps everything before the first '#'.
        var index = NavigationManager.Uri.IndexOf('#');
        var url = index is -1 ? NavigationManager.Uri : NavigationManager.Uri.Substring(0, index);
        NavigationManager.NavigateTo($"{url}#{generalQuestionsId}");
    }

    /// <summary>
    /// Same steps as HandleGeneralClick, targeting the seller anchor. A change to how the fragment
    /// is stripped or built should be made in all three handlers.
    /// </summary>
    private void HandleSellerClick()
    {
        var index = NavigationManager.Uri.IndexOf('#');
        var url = index is -1 ? NavigationManager.Uri : NavigationManager.Uri.Substring(0, index);
        NavigationManager.NavigateTo($"{url}#{sellerQuestionsId}");
    }

    /// <summary>
    /// Same steps as HandleGeneralClick, targeting the buyer anchor. The only difference between
    /// the three handlers is the id constant they append.
    /// </summary>
    private void HandleBuyerClick()
    {
        var index = NavigationManager.Uri.IndexOf('#');
        var url = index is -1 ? NavigationManager.Uri : NavigationManager.Uri.Substring(0, index);
        NavigationManager.NavigateTo($"{url}#{buyerQuestionsId}");
    }
}
