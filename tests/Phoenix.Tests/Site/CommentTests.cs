/*
 * Tests that drive a listing page's questions and comments through the rendered AuctionPageLayout
 * and check each result both in the markup and in the shared Store behind the site. Typing is
 * played by TypeAsync, which hands RichTextArea a rich text and then puts the caret at its end.
 * Live updates are awaited by WaitForLiveAsync, which polls ICommentService until the hub's update
 * has landed and then re-renders the comment components by hand. One test also opens its own
 * SignalR connection to the hub, joins the listing's room and records every OnCommentReceived
 * update, to see what other viewers get. Each test signs in before opening the page, and the
 * comment form the page renders depends on the signed-in user's rights.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Frontend.Components.Comments;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Hub.Comment;
using Phoenix.Website.Shared.Services;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Tests.Site;

/// <summary>
/// Comments and questions on a listing's page. The browser's editor is not here: what it sends to RichTextArea
/// (HandleInput with the typed spans, HandleSelectionChange with the caret) is sent the same way.
/// </summary>
public class CommentTests : AuctionPageTest
{
    private const string DansQuestion = "has the bonnet ever been repainted?"; // seeded on listing 1001, with bo's answer

    /// <summary>
    /// Waits for the seeded question so the comments have loaded before a test looks for a
    /// CommentItem or the editor.
    /// </summary>
    private IRenderedComponent<AuctionPageLayout> OpenJaguar()
    {
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");
        WaitFor(page, DansQuestion);
        return page;
    }

    private static Task TypeAsync(IRenderedComponent<AuctionPageLayout> page, RichTextArea area, params RichTextSpan[] spans) =>
        page.InvokeAsync(async () =>
        {
            var text = new RichText(spans);
            await area.HandleInput(text);
            await area.HandleSelectionChange(new Selection { StartIndex = text.Length, EndIndex = text.Length });
        });

    /// <summary>
    /// Waits for the hub's update (OnCommentReceived) to reach the page's CommentService, then shows the comments again.
    /// In the browser the hub's handler runs on the page's one thread and re-renders the comments itself; here it runs
    /// beside the renderer, which refuses a render from another thread.
    /// </summary>
    private async Task WaitForLiveAsync(IRenderedComponent<AuctionPageLayout> page, Func<CommentDto, bool> arrived)
    {
        // The service is the one the page uses, so its Comments show what the hub has delivered to
        // the page.
        var service = Services.GetRequiredService<ICommentService>();
        bool Arrived()
        {
            // ToList copies the list before it is searched. Prepend puts each top-level comment
            // ahead of its replies, so a reply's update matches as well as a new comment.
            try { return service.Comments.ToList().SelectMany(c => c.Replies.Prepend(c)).Any(arrived); }
            catch (InvalidOperationException) { return false; } // the hub's thread was changing the list
        }
        // Polls every 50 ms for up to 10 s. At the deadline it goes on without failing, and the
        // test's next assertions report the miss.
        for (var end = DateTime.UtcNow.AddSeconds(10); !Arrived() && DateTime.UtcNow < end;)
            await Task.Delay(50);
        // Both are re-rendered: the list shows the new comment, and the header shows the comment
        // count.
        page.FindComponent<QuestionsAndComments>().Render();
        page.FindComponent<CarAuctionDetailsHeader>().Render();
    }

    private static bool Says(CommentDto comment, string text) => RichText.ToPlainText(comment.Text).Contains(text);

    /// <summary>
    /// Takes the first CommentItem whose markup holds the text.
    /// </summary>
    private static IRenderedComponent<CommentItem> ItemWith(IRenderedComponent<AuctionPageLayout> page, string text) =>
        page.FindComponents<CommentItem>().First(c => c.Markup.Contains(text));

    [Fact]
    public async Task A_verified_bidder_posts_a_comment_and_a_reply_which_reach_the_other_viewers_and_the_counts()
    {
        // A second client, separate from the page, stands for another viewer of the listing.
        await using var viewer = new HubConnectionBuilder().WithUrl(new Uri(Origin, "hub")).Build();
        var received = new List<CommentUpdate>();
        // The handler runs on the connection's thread while the test reads the list, hence the
        // lock.
        viewer.On<CommentUpdate>("OnCommentReceived", update => { lock (received) received.Add(update); });
        await viewer.StartAsync();
        // Joins listing 1001's room before anything is posted, so both updates reach this viewer.
        await viewer.InvokeAsync("SetListingRoomAsync", 1001L);
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenJaguar();

        await TypeAsync(page, page.FindComponent<RichTextArea>().Instance,
            new RichTextSpan("Is the hardtop included, "), new RichTextSpan(RichTextSpanType.Mention, "@bo", "2"), new RichTextSpan("?"));
        page.Find("[data-testid=publish-a-comment-button]").Click();

        await WaitForLiveAsync(page, c => Says(c, "hardtop"));
        WaitFor(page, "Is the hardtop included,");
        // The newest stored comment is the one just posted. Author 1 is the signed-in bidder, and
        // a null ReplyToCommentId marks a top-level comment.
        var comment = Store.Comments.Last();
        Assert.Equal((1001L, 1L, null), (comment.ListingId, comment.AuthorId, comment.ReplyToCommentId));
        Assert.Equal((2L, "bo"), comment.Mentions.Select(m => (m.UserProfileId, m.Username)).Single());

        ItemWith(page, DansQuestion).Find("[data-testid=reply-to-comment-button]").Click();
        // The reply form's editor is taken as the last RichTextArea on the page.
        var replyArea = page.FindComponents<RichTextArea>().Last().Instance;
        await TypeAsync(page, replyArea, new RichTextSpan(RichTextSpanType.Mention, "@dan", "4"), new RichTextSpan(" the paint report is worth a look"));
        page.Find("[data-testid=publish-reply-button]").Click();

        await WaitForLiveAsync(page, c => Says(c, "worth a look"));
        WaitFor(page, "the paint report is worth a look");
        var reply = Store.Comments.Last();
        // The reply hangs under the first stored comment, the seeded question.
        Assert.Equal(Store.Comments.First().Id, reply.ReplyToCommentId);
        Assert.Equal(4L, reply.Mentions.Single().UserProfileId);
        Assert.StartsWith("4", page.FindComponent<CarAuctionDetailsHeader>().Find("[data-testid=comments-count-wrapper-in-header]").TextContent.Trim());
        // The two seeded comments on listing 1001 plus the new comment and the reply make 4,
        // matching the header's count.
        Assert.Equal(4, Store.FindListing(1001)!.Public.Cache.CommentCount);
        // WaitForAssertion because the updates arrive on the connection's thread. They must come
        // in posting order.
        page.WaitForAssertion(() => Assert.Equal(new[] { comment.Id, reply.Id }, received.Select(u => u.Id)));
        // Spans[1] is the middle of the three typed spans, the mention, and it reaches other
        // viewers intact.
        Assert.Equal("@bo", received[0].Text.Spans[1].Text);
    }

    [Fact]
    public async Task The_author_deletes_a_comment_which_stays_in_the_thread_as_deleted()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenListing(auctionKey: "auc-1002");
        WaitFor(page, "Are the service records complete?");

        // Find takes the first delete button on the page; listing 1002 has one seeded comment.
        page.Find("[data-testid=delete-a-comment-button]").Click();
        page.WaitForElement(".delete-comment-dialog [data-testid=confirm-button]").Click();
        await WaitForLiveAsync(page, c => c.ErasedAt is not null);

        // The comment stays in the thread as a placeholder naming its author, and its text is
        // gone.
        page.WaitForAssertion(() => Assert.Equal("ann has deleted this comment.", page.Find(".deleted-comment").TextContent.Trim()), TimeSpan.FromSeconds(10));
        Assert.DoesNotContain("Are the service records complete?", page.Find("[data-testid=comments-list-wrapper]").TextContent);
        Assert.NotNull(Store.Comments.Single(c => c.ListingId == 1002).ErasedAt);
        // The count drops to 0, so an erased comment no longer counts.
        Assert.Equal(0, Store.FindListing(1002)!.Public.Cache.CommentCount);
    }

    [Fact]
    public async Task Voting_twice_takes_the_vote_back_instead_of_counting_it_twice()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenJaguar();
        // The first stored comment is the seeded question.
        var question = Store.Comments.First();
        IElement Like() => ItemWith(page, DansQuestion).Find("[data-testid=like-or-dislike-a-comment-button]");

        Like().Click();
        await WaitForLiveAsync(page, c => c.CommentId == question.Id && c.CachedThumbsUpCount == 1);
        page.WaitForAssertion(() => Assert.Equal("1", Like().TextContent.Trim()));
        Assert.Contains("active", Like().ClassName);
        // Votes are keyed by comment id and voter profile id; 1 is the signed-in bidder.
        Assert.Equal(Thumb.Up, Store.CommentVotes[(question.Id, 1L)]);

        Like().Click();
        await WaitForLiveAsync(page, c => c.CommentId == question.Id && c.CachedThumbsUpCount == 0);
        // At zero the button shows "Like" instead of a number.
        page.WaitForAssertion(() => Assert.Equal("Like", Like().TextContent.Trim()));
        Assert.DoesNotContain("active", Like().ClassName);
        // The second click removes the vote's entry altogether.
        Assert.DoesNotContain(Store.CommentVotes.Keys, k => k.CommentId == question.Id);
    }

    [Fact]
    public async Task A_comment_is_reported_with_its_reason()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenJaguar();

        ItemWith(page, DansQuestion).Find("[data-testid=flag-as-not-constructive-button]").Click();
        page.WaitForElement(".flag-comment-dialog [data-testid=fraud-option]").Click();
        page.Find(".flag-comment-dialog [data-testid=flag-button]").Click();

        // Exactly one report, carrying the comment, reporter 1 and the chosen reason.
        page.WaitForAssertion(() => Assert.Equal((Store.Comments.First().Id, 1L, ReportReason.Fraud),
            Store.CommentReports.Select(r => (r.CommentId!.Value, r.ReporterUserProfileId!.Value, r.Reason!.Value)).Single()));
        // The dialog closes once the report is sent.
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".flag-comment-dialog")));
    }

    [Fact]
    public async Task Typing_an_at_sign_suggests_people_and_picking_one_makes_a_mention()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenJaguar();

        await TypeAsync(page, page.FindComponent<RichTextArea>().Instance, new RichTextSpan("Thanks @d"));

        var suggestion = page.WaitForElement(".mentions-list button");
        Assert.Equal("dan", suggestion.TextContent.Trim());
        suggestion.Click();
        // Picking the suggestion rewrites the editor's value through SetValue, with a mention span
        // "@dan" whose associated data is profile id "4".
        page.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations["Interop.RichTextArea.SetValue"], i =>
            i.Arguments[1] is RichText t && t.Spans.Any(s => s.Type == RichTextSpanType.Mention && s.Text == "@dan" && s.AssociatedData == "4")));
        // "Thanks " (7 characters) plus "@dan" (4) gives 11, so the caret is put just after the
        // mention.
        page.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations["Interop.RichTextArea.SetSelection"], i => (int)i.Arguments[1]! == 11));
    }

    [Fact]
    public async Task A_person_without_the_right_to_comment_is_shown_the_way_to_it_and_refused()
    {
        await SignInAsync("cy@example.com", "Newbie123!"); // e-mail not verified, no card, not a seller
        var page = OpenJaguar();

        Assert.Contains("you need to be a fully registered bidder", page.Find("[data-testid=comment-form]").TextContent);
        // With no right to comment, no editor is rendered at all.
        Assert.Empty(page.FindComponents<RichTextArea>());
        page.Find("[data-testid=verify-email-button]").Click();
        page.WaitForElement("[data-testid=sign-dialog]");

        // The client is called directly, past the hidden form, so the backend's own refusal is
        // checked.
        var result = await Services.GetRequiredService<CommentsClient>().AddCommentAsync(
            new CreateCommentDto { ListingId = 1001, Text = RichText.FromPlainText("Hello") });
        Assert.IsType<UnauthorizedException>(result.Exception);
        // The Store still holds only its 3 seeded comments.
        Assert.Equal(3, Store.Comments.Count);
    }
}
