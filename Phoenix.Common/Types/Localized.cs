/*
 * Maps locale keys to values of T, matches keys case-insensitively, and offers lookups by one
 * locale with an optional fallback. Equality is by content: the same keys, each with an equal
 * value, count as equal, and == routes to Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Phoenix.Common.Types;

public class Localized<T> : Dictionary<string, T>
{
    /// <summary>
    /// Every constructor uses OrdinalIgnoreCase, so "en-US" and "en-us" are one key. Copying a
    /// case-sensitive dictionary whose keys differ only in case throws on the duplicate.
    /// </summary>
    public Localized() : base(StringComparer.OrdinalIgnoreCase) { }
    public Localized(Localized<T> other) : base(other, StringComparer.OrdinalIgnoreCase) { }
    public Localized(Dictionary<string, T> other) : base(other, StringComparer.OrdinalIgnoreCase) { }
    /// <summary>
    /// Returns a new instance on each access, so changing it affects no other caller.
    /// </summary>
    public static Localized<T> Empty => new Localized<T>();

    [JsonIgnore]
    public Type LocalizedType => typeof(T);

    public object? ToLocalAsObject(string locale) => ToLocal(locale);
    public object? ToLocalOrDefaultAsObject(string locale, string defaultLocale) => ToLocalOrDefault(locale, defaultLocale);

    /// <summary>
    /// Gives the ToString text, or null for a null instance.
    /// </summary>
    public static explicit operator string(Localized<T>? localized) => localized?.ToString();

    public static bool operator ==(Localized<T>? a, Localized<T>? b)
    {
        // If both are null, return true.
        if (a is null) {
            if (b is null) return true;
            else return false;
        }

        return a.Equals(b);
    }

    public static bool operator !=(Localized<T>? a, Localized<T>? b) => !(a == b);

    public override bool Equals(object? obj)
    {
        // obj is typed as object, so this is a reference check and does not re-enter the Localized
        // operator, which itself calls Equals.
        if (this == obj) return true;
        if (obj is not Localized<T> other) return false;
        if (Count != other.Count) return false;

        foreach (KeyValuePair<string, T> pair in this)
        {
            // Key lookup ignores case, so {"en":"Hi"} equals {"EN":"Hi"}. Values are compared with
            // object.Equals.
            if (!other.TryGetValue(pair.Key, out T? value) || !Equals(pair.Value, value)) return false;
        }

        return true;
    }

    public override int GetHashCode() => base.GetHashCode();

    public T? ToLocal(string locale) => TryGetValue(locale, out T? value) ? value : default;

    /// <summary>
    /// Tries locale, then defaultLocale. With {"en":"Hi"}, ToLocalOrDefault("fr", "EN") gives "Hi";
    /// if neither key exists, it gives default(T).
    /// </summary>
    public T? ToLocalOrDefault(string locale, string defaultLocale) =>
        TryGetValue(locale, out T? value) || TryGetValue(defaultLocale, out value)
            ? value
            : default;

    /// <summary>
    /// Writes each pair as key:value joined by CRLF, in enumeration order, e.g.
    /// "en:Hi\r\nfr:Salut".
    /// </summary>
    public override string ToString() => string.Join("\r\n", this.Select(p => $"{p.Key}:{p.Value}"));
}
