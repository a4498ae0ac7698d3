/*
 * Holds text as an ordered list of typed spans, each with its own text and associated data, and
 * does position arithmetic over their joined text. Add, Insert, Remove and Replace leave the
 * instance as it is: they build a new span list and return a new RichText, or return this instance
 * when they have nothing to do. Each constructor computes Length once from the span texts.
 * GetSpanFromRichTextIndex, IsRichTextIndexInSpanRange and ToRelativeSpanIndex skip spans whose
 * text is exactly "\n". The indexer, ToGlobalIndex, IndexOf, Insert and Remove count every span.
 * Equality compares the span lists position by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Phoenix.Common.Types;

public class RichText
{
    public static readonly RichText Empty = new RichText();

    public IReadOnlyList<RichTextSpan> Spans { get; set; }

    /// <summary>
    /// Sum of all span text lengths, newline spans included, set once by the constructors.
    /// </summary>
    public int Length { get; }

    public static RichText FromPlainText(string text) => new RichText(new RichTextSpan(text));

    /// <summary>
    /// A null RichText gives an empty string. Otherwise the span texts are joined in order with no
    /// separator, so span boundaries and types are lost.
    /// </summary>
    public static string ToPlainText(RichText richText) =>
        richText == null
            ? ""
            : string.Concat(richText.Spans.Select(span => span.Text));

    /// <summary>
    /// Spans with null, empty or whitespace-only text all pass. A RichText with no spans counts as
    /// whitespace because All is true on an empty sequence.
    /// </summary>
    public static bool IsWhiteSpace(RichText richText) => richText.Spans.All(x => string.IsNullOrWhiteSpace(x.Text));

    /// <summary>
    /// Two RichTexts are equal when they have the same number of spans and each pair at the same
    /// position matches in Type, Text and AssociatedData. The same text split differently, such as
    /// "ab" against "a","b", is not equal.
    /// </summary>
    public static bool operator ==(RichText? a, RichText? b)
    {
        if (a is null && b is null) return true;
        if (a is null || b is null) return false;
        if (a.Spans.Count != b.Spans.Count) return false;

        for (var i = 0; i < a.Spans.Count; i++)
        {
            if (a.Spans[i].Type != b.Spans[i].Type) return false;
            if (a.Spans[i].Text != b.Spans[i].Text) return false;
            if (a.Spans[i].AssociatedData != b.Spans[i].AssociatedData) return false;
        }

        return true;
    }

    public static bool operator !=(RichText? a, RichText? b) => !(a == b);

    public char this[int index]
    {
        get
        {
            if (index < 0) throw new IndexOutOfRangeException();

            // Subtracts each span's length until the index falls inside a span. For spans
            // "ab","cde" and index 3, the first span leaves 1 and the result is 'd'. An index at
            // or past the total length runs off the end and throws.
            foreach (var richSpan in Spans)
            {
                if (index >= richSpan.Text.Length) {
                    index -= richSpan.Text.Length;
                } else {
                    return richSpan.Text[index];
                }
            }

            throw new IndexOutOfRangeException();
        }
    }

    public RichTextSpan? GetSpanFromRichTextIndex(int richTextIndex)
    {
        // Spans whose text is exactly "\n" are passed over and take up no positions. For
        // "ab","\n","cd", index 2 becomes 0 after "ab", the newline is skipped and "cd" is
        // returned. An index at or beyond the counted length gives null.
        foreach (var richSpan in Spans)
        {
            if (richSpan.Text == "\n")
                continue;
            
            if (richTextIndex >= richSpan.Text.Length)
            {
                richTextIndex -= richSpan.Text.Length;
            } else
            {
                return richSpan;
            }
        }
        
        return null;
    }

    public bool IsRichTextIndexInSpanRange(int richTextIndex, RichTextSpan span)
    {
        // Subtracts the lengths of the non-newline spans before the one that compares equal to
        // span, then checks that the remainder lies inside that span's text. If span is itself a
        // "\n" span, or matches no span, the result is false.
        for (var i = 0; i < Spans.Count; ++i)
        {
            if (Spans[i].Text == "\n")
                continue;
            if (Spans[i] != span)
            {
                richTextIndex -= Spans[i].Text.Length;
            }
            else
            {
                return richTextIndex >= 0 && richTextIndex < span.Text.Length;
            }
        }
        
        return false;
    }

    // the richTextIndex is from the point of view of the global RichText object
    // the return value is the index for the relative span object itself
    public int ToRelativeSpanIndex(int richTextIndex)
    {
        // The test is strictly greater, so an index equal to a span's length stays in that span as
        // its end position. For "ab","cd", index 2 returns 2 (end of "ab") and index 3 returns 1.
        // An index past every span returns what is left after all their lengths are subtracted.
        foreach (var richSpan in Spans)
        {
            if (richSpan.Text == "\n")
                continue;
            
            if (richTextIndex > richSpan.Text.Length)
            {
                richTextIndex -= richSpan.Text.Length;
            } else
            {
                break;
            }
        }

        return richTextIndex;
    }
    
    public int ToGlobalIndex(int relativeIndex, RichTextSpan currentSpan)
    {
        // Adds the full length of every span before currentSpan, newline spans included, then adds
        // relativeIndex. For "ab","cd" with currentSpan "cd" and relativeIndex 1 the result is 3.
        // A negative relativeIndex returns 0, and a currentSpan that is not found returns the
        // total length.
        var globalIndex = 0;
        if (relativeIndex < 0)
            return globalIndex;
        
        foreach (var richSpan in Spans)
        {
            if (richSpan != currentSpan)
                globalIndex += richSpan.Text.Length;
            else {
                globalIndex += relativeIndex;
                break;
            }
        }

        return globalIndex;
    }
    
    // note: as in IndexOf, startIndex is counted from the front: the last match at or after it is found
    public int LastIndexOf(string str, int startIndex = 0, int count = 0)
    {
        // Finds the last match in the whole plain text first and only then applies startIndex as a
        // lower bound. For "abab" searching "b", startIndex 2 gives 3 and startIndex 4 gives -1.
        var index = ToPlainText(this).LastIndexOf(str);
        return index < startIndex ? -1 : index;
    }

    public int LastIndexOf(char ch, int startIndex = 0, int count = 0)
    {
        var index = ToPlainText(this).LastIndexOf(ch);
        return index < startIndex ? -1 : index;
    }
    
    // note: startIndex param doesn't behave the same as string.IndexOf so don't use it
    public int IndexOf(string str, int startIndex = 0, int count = 0)
    {
        // When startIndex equals a positive count, the result is -1 with no search.
        if (startIndex == count && count > 0)
            return -1;
        // startIndex is used up span by span until it falls inside one, and that span's text is
        // searched from there. On a hit, the lengths of all earlier spans are added. For
        // "ab","cxd" searching "x" from 0, "ab" has no match and "cxd" matches at 1, so the result
        // is 2 + 1 = 3.
        for (var i = 0; i < Spans.Count; ++i)
        {
            if (startIndex >= Spans[i].Text.Length)
                startIndex -= Spans[i].Text.Length;
            else if (Spans[i].Text.IndexOf(str, startIndex) != -1)
            {
                var sum = Spans.Take(i).Select(s => s.Text);
                var offsetToSpan = 0;
                foreach (var s in sum)
                    offsetToSpan += s.Length;
                return offsetToSpan + Spans[i].Text.IndexOf(str, startIndex);
            }
        }
        return -1;
    }

    // note: startIndex param doesn't behave the same as string.IndexOf so don't use it
    public int IndexOf(char ch, int startIndex = 0, int count = 0)
    {
        if (startIndex == count && count > 0)
            return -1;
        // Same walk as the string overload, searching for one character.
        for (var i = 0; i < Spans.Count; ++i)
        {
            if (startIndex >= Spans[i].Text.Length)
                startIndex -= Spans[i].Text.Length;
            else if (Spans[i].Text.IndexOf(ch, startIndex) != -1)
            {
                var sum = Spans.Take(i).Select(s => s.Text);
                var offsetToSpan = 0;
                foreach (var s in sum)
                    offsetToSpan += s.Length;
                return offsetToSpan + Spans[i].Text.IndexOf(ch, startIndex);
            }
        }
        return -1;
    }

    public RichText()
    {
        Spans = Array.Empty<RichTextSpan>();
        Length = 0;
    }

    public RichText(RichTextSpan span)
    {
        Spans = new[] { span };
        Length = CalculateLength();
    }

    public RichText(IEnumerable<RichTextSpan> spans)
    {
        // ToArray copies the sequence into a new array, so later changes to the caller's list do
        // not reach Spans.
        Spans = spans.ToArray();
        Length = CalculateLength();
    }
    
    public RichText Add(RichTextSpan span)
    {
        // Copies the span list and appends to the copy, leaving this instance unchanged.
        var newSpans = new List<RichTextSpan>();
        newSpans.AddRange(Spans);
        newSpans.Add(span);
        return new RichText(newSpans);
    }

    // the index param is the index into the RichText object 
    public RichText Insert(int startIndex, RichTextSpan insertedSpan)
    {
        // A negative index returns this instance unchanged.
        if (startIndex < 0)
            return this;

        var newSpans = new List<RichTextSpan>();
        // The skip test is strictly greater, so an index on a boundary attaches to the earlier
        // span: inserting into "ab","cd" at 2 puts the new span after "ab". After the insertion,
        // startIndex is set to -1 so the remaining spans are copied as they are. An index past the
        // total length inserts nothing.
        foreach (var currSpan in Spans)
        {
            if (startIndex == -1)
            {
                newSpans.Add(currSpan);
            }
            else
            {
                // continue until we find the correct index
                if (startIndex > currSpan.Text.Length)
                {
                    startIndex -= currSpan.Text.Length;
                    newSpans.Add(currSpan);
                } else {
                    // insert into the correct position (could be at the end of span)
                    if (startIndex == currSpan.Text.Length)
                    {
                        newSpans.Add(currSpan);
                        newSpans.Add(new RichTextSpan
                        {
                            Text = insertedSpan.Text,
                            AssociatedData = insertedSpan.AssociatedData,
                            Type = insertedSpan.Type
                        });
                    } else if (startIndex > 0) {
                        // Inside a span, the span is split in three. For "abc" at 1 the result is
                        // "a", the inserted span, "bc", and both halves keep the original Type and
                        // AssociatedData.
                        var oldText = currSpan.Text;
                        newSpans.Add(new RichTextSpan
                        {
                            Text = oldText.Substring(0, startIndex),
                            AssociatedData = currSpan.AssociatedData,
                            Type = currSpan.Type
                        });
                        newSpans.Add(new RichTextSpan
                        {
                            Text = insertedSpan.Text,
                            AssociatedData = insertedSpan.AssociatedData,
                            Type = insertedSpan.Type
                        });
                        newSpans.Add(new RichTextSpan
                        {
                            Text = oldText.Substring(startIndex, oldText.Length - startIndex),
                            AssociatedData = currSpan.AssociatedData,
                            Type = currSpan.Type
                        });
                    } else {
                        // Reached only when startIndex is 0 and the first span is non-empty, so
                        // the inserted span goes first.
                        newSpans.Add(new RichTextSpan
                        {
                            Text = insertedSpan.Text,
                            AssociatedData = insertedSpan.AssociatedData,
                            Type = insertedSpan.Type
                        });
                        newSpans.Add(currSpan);
                    }
                    
                    // we inserted so we can stop here
                    startIndex = -1;
                }
            }
        }

        // With no spans the loop adds nothing, so the inserted span becomes the only span whatever
        // the index.
        if (Spans.Count == 0)
        {
            newSpans.Add(new RichTextSpan
            {
                Text = insertedSpan.Text,
                AssociatedData = insertedSpan.AssociatedData,
                Type = insertedSpan.Type
            });
        }

        return new RichText(newSpans);
    }

    public RichText Insert(int startIndex, string text)
    {
        // negative index means nothing to add
        if (startIndex < 0)
            return this;
        
        // empty string means that nothing to add
        if (text == string.Empty)
            return this;
        
        var newSpans = new List<RichTextSpan>();
        // The text goes into an existing span's text, so it takes that span's Type and
        // AssociatedData rather than getting its own span. At a boundary it is appended to the
        // earlier span: "ab","cd" with "X" at 2 gives "abX","cd".
        foreach (var currSpan in Spans)
        {
            if (startIndex == -1)
            {
                newSpans.Add(currSpan);
            } else 
            {
                // continue until we find the correct index
                if (startIndex > currSpan.Text.Length)
                {
                    startIndex -= currSpan.Text.Length;
                    newSpans.Add(currSpan);
                }
                else
                {
                    // insert into the correct position (could be at the end of span)
                    newSpans.Add(new RichTextSpan
                    {
                        Text = currSpan.Text.Insert(startIndex, text),
                        AssociatedData = currSpan.AssociatedData,
                        Type = currSpan.Type
                    });
                    
                    // we inserted so we can stop here
                    startIndex = -1;
                }
            }
        }

        // With no spans, a new span holding only the text is created, with its other properties
        // left at their defaults.
        if (Spans.Count == 0)
        {
            newSpans.Add(new RichTextSpan
            {
                Text = text,
            });
        }

        return new RichText(newSpans);
    }

    /// <summary>
    /// Remove runs first, so the insertion lands where the removed range began.
    /// </summary>
    public RichText Replace(int startIndex, int length, string text) => Remove(startIndex, length).Insert(startIndex, text);
    public RichText Replace(int startIndex, int length, RichTextSpan span) => Remove(startIndex, length).Insert(startIndex, span);

    /// <summary>
    /// Removes a range from the current RichText
    /// </summary>
    /// <param name="startIndex">The index to start removing at</param>
    /// <param name="length">The amount to remove</param>
    /// <returns>The resulting RichText</returns>
    public RichText Remove(int startIndex, int length)
    {
        // Negative arguments return this instance unchanged. Newline spans count toward startIndex
        // here.
        if (startIndex < 0 || length < 0)
            return this;

        var newSpans = new List<RichTextSpan>();
        // Once startIndex is -1 it is never at least a span's length, since lengths are never
        // negative. The remaining spans therefore reach the second test and are copied unchanged.
        foreach (var currSpan in Spans)
        {
            // fast forward to the start index if we haven't reached it
            if (startIndex >= currSpan.Text.Length)
            {
                startIndex -= currSpan.Text.Length;
                newSpans.Add(currSpan);
                continue;
            }
            
            // start index reached, if this is already removed, add to the list without removing
            if (startIndex < 0)
            {
                newSpans.Add(currSpan);
                continue;
            }

            // if the removed length is beyond the current span, reduce the length still to remove and zero out the start index to start removing at the beginning of the next span
            if (length > currSpan.Text.Length - startIndex)
            {
                // For "abc","defg" and Remove(2,3): in "abc", 3 is more than the 1 character left,
                // so "ab" is kept, length drops to 2 and startIndex becomes 0. In "defg" the next
                // 2 characters are removed, leaving "fg", so the text becomes "abfg".
                var removedText = currSpan.Text.Remove(startIndex);
                length -= currSpan.Text.Length - startIndex;
                startIndex = 0;
                // A span that the removal leaves empty is dropped rather than kept with empty
                // text.
                if (removedText.Length > 0) {
                    newSpans.Add(new RichTextSpan
                    {
                        Text = removedText,
                        Type = currSpan.Type,
                        AssociatedData = currSpan.AssociatedData
                    });
                }
            }
            else
            {
                var removedText = currSpan.Text.Remove(startIndex, length);
                startIndex = -1; // marks all future additions to the list without any additional removing
                if (removedText.Length > 0) {
                    newSpans.Add(new RichTextSpan
                    {
                        Text = removedText,
                        Type = currSpan.Type,
                        AssociatedData = currSpan.AssociatedData
                    });
                }
            }            
        }

        return new RichText(newSpans);
    }

    public override string ToString() => ToPlainText(this);

    public override bool Equals(object? obj)
    {
        // obj is typed object, so this == is a reference comparison, not the span-by-span
        // operator. The operator is used only after the type test.
        if (this == obj) return true;
        if (obj is not RichText other) return false;
        return this == other;
    }

    public override int GetHashCode()
    {
        // XOR ignores span order, so the same spans in a different order give the same hash.
        int hash = 0;
        foreach (var s in Spans)
            hash ^= s.GetHashCode();
        return hash;
    }

    private int CalculateLength()
    {
        int length = 0;

        if (Spans.Count == 0)
            return length;
        
        foreach (var s in Spans.Select(s => s.Text))
            length += s.Length;
        
        return length;
    }
}
