/*
 * Drives the comment, comment-report, chat and chat-message-report clients through create, change,
 * find and delete against the in-process platform, checking what later reads return after each
 * step. Votes are observed through the thumb counts cached on the comment, and replies are found
 * by filtering on ReplyToCommentId. Patches pass null for every field that should stay as it is.
 */
using Phoenix.Api.Client.Clients;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Chat.Api.Contracts.Models.Change;
using Phoenix.Common.Types;
using Phoenix.Contracts.CommentMention.Request;

namespace Phoenix.Tests.ApiClient;

public class CommentAndChatClientTests : PlatformTest
{
    [Fact]
    public async Task Comments_with_mentions_replies_and_votes_are_kept_and_reported()
    {
        var comments = Client<CommentsApiClient>();
        // Bo's question on listing 7 mentions user 1 as "ann", and Ann's answer passes the
        // question's id, which later makes it findable as a reply.
        var question = (await comments.CreateCommentAsync(new(7, 2, null, "Bo", "bo", null, false, [new CreateCommentMentionRequest(1, "ann")], RichText.FromPlainText("@ann original?")))).Value;
        var answer = (await comments.CreateCommentAsync(new(7, 1, question.Id, "Ann", "ann", null, true, [], RichText.FromPlainText("Yes")))).Value;
        Assert.Equal("ann", Assert.Single(question.Mentions).CachedUsername);

        // Users 1 and 3 both vote up, and the second vote is then turned down, giving counts (1,
        // 1). Removing the first vote takes the up count to 0.
        var up = (await comments.CreateCommentVoteAsync(new(1, question.Id, Thumb.Up))).Value;
        var down = (await comments.CreateCommentVoteAsync(new(3, question.Id, Thumb.Up))).Value;
        await comments.UpdateCommentVoteAsync(down.Id, new(Thumb.Down));
        Assert.Equal((1, 1), ((await comments.GetCommentAsync(question.Id)).Value.CachedThumbsUpCount, (await comments.GetCommentAsync(question.Id)).Value.CachedThumbsDownCount));
        await comments.DeleteCommentVoteAsync(up.Id);
        Assert.Equal(0, (await comments.GetCommentAsync(question.Id)).Value.CachedThumbsUpCount);

        // Every argument except the text is null, so the patch changes only the text.
        await comments.PatchCommentAsync(answer.Id, new(null, null, null, null, null, null, null, RichText.FromPlainText("Yes, matching numbers"), null));
        var reply = Assert.Single((await comments.FindCommentAsync(new() { Filters = [Is("ReplyToCommentId", question.Id)] })).Value.Items);
        Assert.Equal("Yes, matching numbers", reply.Text.ToString());

        // Deleting the answer leaves the question as the only listed comment and makes the answer
        // answer 404.
        await comments.DeleteCommentAsync(answer.Id);
        Assert.Equal([question.Id], (await comments.GetAllCommentsAsync(0, 10)).Value.Items.Select(c => c.Id));
        Assert.Equal(404, (await comments.GetCommentAsync(answer.Id)).FirstError.NumericType);

        var reports = Client<CommentReportsApiClient>();
        var report = (await reports.CreateCommentReportAsync(new(question.Id, 1, ReportReason.Spam, "Advert"))).Value;
        // Only the reason is patched, so the explanation "Advert" given at creation survives.
        await reports.PatchCommentReportAsync(report.Id, new(null, null, ReportReason.Other, null));
        Assert.Equal((ReportReason.Other, "Advert"), ((await reports.GetCommentReportAsync(report.Id)).Value.Reason, (await reports.GetCommentReportAsync(report.Id)).Value.Explanation));
        await reports.DeleteCommentReportAsync(report.Id);
        Assert.Equal(0, (await reports.GetAllCommentReportsAsync(0, 10)).Value.TotalCount);
    }

    [Fact]
    public async Task Chat_messages_are_found_by_recipient_reported_and_deleted()
    {
        var chat = Client<ChatApiClient>();
        // The two messages on listing 7 go in opposite directions, so filtering on ToUserProfileId
        // 1 finds only "Saturday?".
        var message = (await chat.CreateChatMessageAsync(new() { ChatMessage = new ChatMessageChange { FromUserProfileId = 2, ToUserProfileId = 1, ListingId = 7, Text = "Saturday?" } })).Value.Item;
        await chat.CreateChatMessageAsync(new() { ChatMessage = new ChatMessageChange { FromUserProfileId = 1, ToUserProfileId = 2, ListingId = 7, Text = "Yes" } });
        Assert.Equal("Saturday?", Assert.Single((await chat.FindChatMessagesAsync(new() { Filters = [Is("ToUserProfileId", 1)] })).Value.Items).Text);

        var reports = Client<ChatMessageReportsApiClient>();
        // The report request takes the message id as an int, so the id is cast.
        var report = (await reports.CreateChatMessageReportAsync(new((int)message.Id, 1, ReportReason.Fraud, "Deposit"))).Value;
        await reports.PatchChatMessageReportAsync(report.Id, new(null, null, null, "Wire deposit"));
        Assert.Equal("Wire deposit", (await reports.GetChatMessageReportAsync(report.Id)).Value.Explanation);
        Assert.Equal(1, (await reports.GetAllChatMessageReportsAsync(0, 10)).Value.TotalCount);
        await reports.DeleteChatMessageReportAsync(report.Id);
        Assert.Equal(404, (await reports.GetChatMessageReportAsync(report.Id)).FirstError.NumericType);

        // Once the first message is deleted, only the reply remains under an empty filter set.
        await chat.DeleteChatMessageAsync(message.Id);
        Assert.Single((await chat.FindChatMessagesAsync(new())).Value.Items);
    }
}
