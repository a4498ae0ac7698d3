/*
 * Kind of rich-text span: regular text (0) or a user mention (1), each with alias names.
 */
namespace Phoenix.Common.Types;

public enum RichTextSpanType
{
    Regular = 0,
    Text = Regular,
    PlainText = Regular,
    Mention = 1,
    UserMention = Mention,
}
