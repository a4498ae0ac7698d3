/*
 * Detects an @-mention being typed at the caret in a RichText, fetches user suggestions for it
 * through MentionClient, and swaps the typed text for a Mention span when one is picked. The
 * RichText overload of GetMentionSuggestionsAsync stores the typed mention's start and end in two
 * fields, and SelectMention later reads them. This means SelectMention only makes sense after a
 * lookup that found mention input in the same text. The string overload queries the client
 * directly and returns an empty list on failure.
 */
namespace Phoenix.Website.Frontend.Services;

using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Types;
using System.Threading.Tasks;

public class MentionService
{
    /// <summary>
    /// Start and end of the typed mention as converted by ToGlobalIndex; set only when input is
    /// found, otherwise they keep their previous values.
    /// </summary>
    private int startMentionInputIndex;
    private int endMentionInputIndex;

    private MentionClient _mentionClient { get;  }

    public MentionService(MentionClient mentionClient)
    {
        _mentionClient = mentionClient;
    }

    public async Task<List<UserMentionSuggestionDto>> GetMentionSuggestionsAsync(
        string searchTerm,
        int limit)
    {
        var suggestionsResult = await _mentionClient.GetMentionSuggestionsAsync(limit, searchTerm);
        if(suggestionsResult.Exception != null)
        {
            return new();
        }
        
        return suggestionsResult.Value ?? new();
    }

    public async Task<List<UserMentionSuggestionDto>> GetMentionSuggestionsAsync(
        RichText richText,
        Selection selection,
        int suggestionLimit)
    {
        var mentionInput = ParseMentionInput(richText, selection);
        if(mentionInput == string.Empty)
        {
            return new();
        }

        // The leading @ is stripped before querying, so input of just "@" sends an empty search
        // term.
        mentionInput = mentionInput.TrimStart('@');

        return await GetMentionSuggestionsAsync(mentionInput, suggestionLimit);
    }

    public RichText SelectMention(RichText richText, UserMentionSuggestionDto selectedSuggestion, out int endIndex)
    {
        return ReplaceMentionInputWithName(richText, selectedSuggestion, out endIndex);
    }

    private string ParseMentionInput(RichText richText, Selection selection)
    {
        /// Since the actual caret index is triggered just after the input has been changed
        /// We get the last character based on the caret index relative to the input string
        int currentCaretIndex = selection.StartIndex - 1;
        
        return GetMentionInput(richText, currentCaretIndex);   
    }

    private string GetMentionInput(RichText richText, int currentCaretIndex)
    {
        RichTextSpan? currentSpan = richText.GetSpanFromRichTextIndex(currentCaretIndex);
        if (currentSpan is null)
        {
            return string.Empty;
        }
        if(currentSpan.Type == RichTextSpanType.Mention)
        {
            return string.Empty;
        }
        if (currentSpan.Text.Contains('@'))
        {
            // A caret index of -1 means the caret sits before the first character, so nothing has
            // been typed.
            if (currentCaretIndex == -1)
            {
                return string.Empty;
            }

            int potentialMentionstartIndex = -1;
            int relativeCaretIndex = richText.ToRelativeSpanIndex(currentCaretIndex);
            if(relativeCaretIndex >= currentSpan.Text.Length)
            {
                return string.Empty;
            }
            // Walks back from the caret character, so only the @ nearest before the caret in this
            // span counts.
            int i; for (i = relativeCaretIndex; i >= 0; i--)
            {
                if (currentSpan.Text[i] == '@')
                {
                    potentialMentionstartIndex = i;
                    break;
                }
            }
            if (potentialMentionstartIndex == -1)
            {
                return string.Empty;
            }
            
            // The @ must start the span or follow whitespace, so text such as "a@b" is not taken
            // as a mention.
            if (potentialMentionstartIndex != 0 && !char.IsWhiteSpace(currentSpan.Text[potentialMentionstartIndex -1]))
            {
                return string.Empty;
            }

            if (!richText.IsRichTextIndexInSpanRange(currentCaretIndex, currentSpan))
            {
                return string.Empty;
            }
          
            int mentionInputEndIndex = potentialMentionstartIndex + 1;
            // An @ that is the span's last character is a mention just begun: the stored range
            // covers only the @ and "@" is returned.
            if(mentionInputEndIndex == currentSpan.Text.Length)
            {
                startMentionInputIndex = richText.ToGlobalIndex(potentialMentionstartIndex, currentSpan);
                endMentionInputIndex = richText.ToGlobalIndex(mentionInputEndIndex, currentSpan);
              
                return "@";
            }
            // The caret is on whitespace right after the @, as when "@ " has just been typed, so
            // the mention is abandoned.
            if((currentSpan.Type == RichTextSpanType.Text) && (char.IsWhiteSpace(currentSpan.Text[mentionInputEndIndex]) && (relativeCaretIndex == mentionInputEndIndex)))
            {
                return string.Empty;
            }

            if(currentSpan.Type == RichTextSpanType.Mention)
            {
                mentionInputEndIndex = currentSpan.Text.Length;
            }
            else
            {
                // The mention input ends at the first character that is not a letter or digit
                while (mentionInputEndIndex < currentSpan.Text.Length && char.IsLetterOrDigit(currentSpan.Text[mentionInputEndIndex]))
                {
                    mentionInputEndIndex++;
                }
            }

            // Example: span "hi @bob now" with the caret on the first o (relative 5) finds the @
            // at 3, and the letter scan stops at 7; since 5 lies in [3, 7), "@bob" is returned and
            // positions 3 and 7 are stored.
            if (relativeCaretIndex < potentialMentionstartIndex || relativeCaretIndex >= mentionInputEndIndex)
            {
                return string.Empty;
            }
            startMentionInputIndex = richText.ToGlobalIndex(potentialMentionstartIndex, currentSpan);
            endMentionInputIndex = richText.ToGlobalIndex(mentionInputEndIndex, currentSpan);

            return currentSpan.Text[potentialMentionstartIndex..mentionInputEndIndex];
        }

        return string.Empty;

    }

    private RichText ReplaceMentionInputWithName(RichText richText, UserMentionSuggestionDto suggestion, out int endIndex)
    {
        // Equal start and end count as one character. Example: start 3, end 7 and username "bobby"
        // replace four characters with "@bobby", giving endIndex 3 + 6 = 9, just past the inserted
        // text.
        int mentionLength = startMentionInputIndex == endMentionInputIndex ? 1 : endMentionInputIndex - startMentionInputIndex;
        endIndex = startMentionInputIndex + ("@" + suggestion.Username).Length;

        // The new span gets the UserProfileId as a string for its third value, alongside the
        // visible "@username".
        return richText.Replace(startMentionInputIndex, mentionLength, new RichTextSpan(
            RichTextSpanType.Mention,
            "@" + suggestion.Username,
            suggestion.UserProfileId.ToString()));
    }
}
