/*
 * Slice takes an inclusive range and swaps reversed bounds: on "abcdef", both Slice(2, 4) and
 * Slice(4, 2) give "cde".
 */
namespace Phoenix.Common.Extensions;

public static class StringExt
{
    public static string Slice(this string self, int start, int end)
    {
        if (end < start) {
            var tmp = start;
            start = end;
            end = tmp;
        }

        return self.Substring(start, end - start + 1);
    }
}
