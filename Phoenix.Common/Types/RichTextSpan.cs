/*
 * Defines one piece of rich text with a type, its text and associated data. Spans are compared and
 * hashed by the values of those three fields, not by reference, so RichText lookups that take a
 * span find the first span with equal contents. Both shorter constructors chain to the
 * three-argument one with Regular and empty strings.
 */
using System;

namespace Phoenix.Common.Types;

public class RichTextSpan
{
    public RichTextSpanType Type { get; set; }
    public string Text { get; set; }
    public string AssociatedData { get; set; }

    public RichTextSpan() : this(RichTextSpanType.Regular, "", "") {}

    public RichTextSpan(string text) : this(RichTextSpanType.Regular, text, "") {}

    public RichTextSpan(RichTextSpanType type = RichTextSpanType.Regular, 
                                string text = "", 
                                string associatedData = "")
    {
        Type = type;
        Text = text;
        AssociatedData = associatedData;
    }

    public static bool operator ==(RichTextSpan a, RichTextSpan b) {
        // ReferenceEquals covers the same-instance and both-null cases without calling this
        // operator again; a single null then gives false.
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;
        return a.Text == b.Text && a.Type == b.Type && a.AssociatedData == b.AssociatedData;
    }
    
    public static bool operator !=(RichTextSpan a, RichTextSpan b) => !(a == b);

    public override bool Equals(object? obj)
    {
        if (this == obj) return true;
        if (obj is not RichTextSpan other) return false;
        return this == other;
    }

    /// <summary>
    /// Hashes the same three fields the operator compares, so equal spans hash alike.
    /// </summary>
    public override int GetHashCode() => Type.GetHashCode() ^ Text.GetHashCode() ^ AssociatedData.GetHashCode();
}
