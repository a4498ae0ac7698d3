/*
 * Unit tests for the common library. They cover Result conversions and the RichText span model,
 * where inserting, removing and replacing text splits, extends or drops spans. They also cover
 * locale lookup in Localized, the country code tables, and JSON round-tripping of a Result that
 * carries an exception. MixedMapper is tested both for copying between types and for merging a
 * change object whose null members leave the target unchanged. Each RichText test builds a fresh
 * "Hello @ann bye" sample, 14 characters over three spans, because every edit returns a new
 * RichText.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Phoenix.Common;
using Phoenix.Common.Enums;
using Phoenix.Common.Mapper;
using Phoenix.Common.Resolvers;
using Phoenix.Common.Results;
using Phoenix.Common.Types;

namespace Phoenix.Tests.Common;

public class ResultTests
{
    [Fact]
    public void A_value_or_an_exception_converts_into_a_result()
    {
        // A plain value and an exception each convert implicitly into Result<int>, and an
        // exception also converts into the non-generic Result.
        Result<int> ok = 5;
        Result<int> failed = new InvalidOperationException("no");
        Result plain = new TimeoutException();

        Assert.Equal(5, ((IResult)ok).Value);
        Assert.Null(ok.Exception);
        Assert.IsType<InvalidOperationException>(failed.Exception);
        // A failed Result<int> still answers Value, with the default 0.
        Assert.Equal(0, failed.Value);
        Assert.IsType<TimeoutException>(plain.Exception);
        Assert.Null(((IResult)plain).Value);
    }
}

public class RichTextTests
{
    private static RichText Sample() => new(new[]
    {
        new RichTextSpan("Hello "),
        new RichTextSpan(RichTextSpanType.UserMention, "@ann", "7"),
        new RichTextSpan(" bye"),
    });

    [Fact]
    public void Insert_splits_a_span_or_extends_one()
    {
        var text = Sample();
        // Index 2 falls inside "Hello ", which is split into "He" and "llo " around the mention:
        // "He", "@bo", "llo ", "@ann", " bye", five spans with the new mention at position 1.
        var withMention = text.Insert(2, new RichTextSpan(RichTextSpanType.Mention, "@bo", "9"));
        Assert.Equal("He@bollo @ann bye", withMention.ToString());
        Assert.Equal(5, withMention.Spans.Count);
        Assert.Equal("9", withMention.Spans[1].AssociatedData);
        var atStart = text.Insert(0, new RichTextSpan(RichTextSpanType.Mention, "@bo", "9"));
        Assert.Equal(("@boHello @ann bye", "9"), (atStart.ToString(), atStart.Spans[0].AssociatedData)); // the mention stays a span of its own

        // Index 6 is the boundary after "Hello ", and plain text there extends that span into
        // "Hello dear ", so the span count stays at 3.
        var withText = text.Insert(6, "dear ");
        Assert.Equal("Hello dear @ann bye", withText.ToString());
        Assert.Equal(3, withText.Spans.Count);
        Assert.Equal("Hi", new RichText().Insert(0, "Hi").ToString());
    }

    [Fact]
    public void Remove_across_spans_drops_emptied_spans_and_replace_inserts_at_the_same_place()
    {
        // Removing 6 characters from index 5 takes " @ann " out of the middle. "Hello" and "bye"
        // remain, and the emptied mention span is dropped, leaving two regular spans.
        var removed = Sample().Remove(5, 6);
        Assert.Equal("Hellobye", removed.ToString());
        Assert.Equal(2, removed.Spans.Count);
        Assert.All(removed.Spans, s => Assert.Equal(RichTextSpanType.Regular, s.Type));

        // Replace removes "@ann" (index 6, length 4) and inserts the new span there. The check
        // expects a Mention-typed span carrying data "3".
        var replaced = Sample().Replace(6, 4, new RichTextSpan(RichTextSpanType.UserMention, "@cy", "3"));
        Assert.Equal("Hello @cy bye", replaced.ToString());
        Assert.Contains(replaced.Spans, s => s.Type == RichTextSpanType.Mention && s.AssociatedData == "3");
        // A negative start is not an error: Remove hands back the very same instance.
        Assert.Same(replaced, replaced.Remove(-1, 2));
    }

    [Fact]
    public void Searching_indexing_and_equality_see_the_whole_text()
    {
        var text = Sample();
        Assert.Equal(14, text.Length);
        Assert.Equal('@', text[6]);
        Assert.Equal(6, text.IndexOf("@a"));
        Assert.Equal(-1, text.IndexOf("zz"));
        // In "Hello @ann bye" the last "l" is at 3 and the last 'n' at 9.
        Assert.Equal((3, 9, -1), (text.LastIndexOf("l"), text.LastIndexOf('n'), text.LastIndexOf("H", 1))); // "Hello @ann bye"
        // Index 7 lies inside the mention span, which covers 6 to 9.
        Assert.Equal("@ann", text.GetSpanFromRichTextIndex(7)!.Text);
        // Two separately built samples compare equal, so RichText equality goes by content rather
        // than reference.
        Assert.Equal(Sample(), text);
        Assert.True(RichText.IsWhiteSpace(RichText.FromPlainText("  ")));
        // A null RichText turns into an empty plain string rather than throwing.
        Assert.Equal("", RichText.ToPlainText(null!));
    }
}

public class LocalizedAndCountryTests
{
    [Fact]
    public void Localized_falls_back_to_the_default_locale_ignoring_case()
    {
        // The keys are stored in mixed case; the lookups below use other casings and still match.
        var title = new Localized<string> { ["en-GB"] = "Colour", ["fr-fr"] = "Couleur" };
        Assert.Equal("Couleur", title.ToLocal("FR-FR"));
        // "de-de" is missing, so the lookup falls back to the given default locale, which matches
        // the "en-GB" key despite case.
        Assert.Equal("Colour", title.ToLocalOrDefault("de-de", "en-gb"));
        // When neither the requested locale nor the fallback exists, the result is null.
        Assert.Null(title.ToLocalOrDefault("de-de", "es-es"));
        // A Localized built from another compares equal with ==, so the operator compares entries
        // rather than references.
        Assert.True(title == new Localized<string>(title));
    }

    [Fact]
    public void Country_lookups_go_both_ways_and_the_other_names_are_the_same_countries()
    {
        Assert.Equal("GB", CountryUtility.GetCountryISO2(CountryCode.UnitedKingdom));
        Assert.Equal(CountryCode.USA, CountryUtility.GetCountryCodeByISO2("US"));
        // An unknown ISO code maps to Unspecified rather than throwing.
        Assert.Equal(CountryCode.Unspecified, CountryUtility.GetCountryCodeByISO2("??"));
        Assert.Equal("United Arab Emirates", CountryUtility.GetCountryName(CountryCode.unitedArabEmirates));
        // The alias names are the same enum values, so they compare equal.
        Assert.Equal(CountryCode.US, CountryCode.UnitedStates);
    }
}

public class CustomJsonTypeInfoResolverTests
{
    /// <summary>
    /// The custom resolver handles the exception inside a Result. The converter writes enums as
    /// camel-case strings and, with false, does not accept integer enum values.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new()
    {
        TypeInfoResolver = new CustomJsonTypeInfoResolver(),
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, false) },
    };

    [Fact]
    public void An_exception_is_written_with_its_type_and_no_stack_trace_and_read_back_as_that_type()
    {
        Exception thrown;
        // The exception is thrown and caught so that it has a stack trace; the assertions then
        // show that the trace is not serialised.
        try { throw new KeyNotFoundException("gone"); } catch (Exception e) { thrown = e; }

        var json = JsonSerializer.Serialize(new Result<int>(thrown), Options);
        // The exception is written with a "$type" discriminator holding its full type name, which
        // lets deserialisation recreate that exact type.
        Assert.Contains("\"$type\":\"System.Collections.Generic.KeyNotFoundException\"", json);
        Assert.DoesNotContain("StackTrace", json);

        var read = JsonSerializer.Deserialize<Result<int>>(json, Options)!;
        Assert.IsType<KeyNotFoundException>(read.Exception);
        // JSON with only a Value reads back as a successful result.
        Assert.Equal(7, JsonSerializer.Deserialize<Result<int>>("{\"Value\":7}", Options)!.Value);
    }
}

public class MixedMapperTests
{
    public enum Paint { Red, Green }
    public class Part { public string Name { get; set; } = ""; public int Count { get; set; } }
    public class Car
    {
        public string Name { get; set; } = "";
        public int Year { get; set; }
        public Paint Paint { get; set; }
        public Paint? Trim { get; set; }
        public List<Part> Parts { get; set; } = new();
        public Dictionary<string, int> Counts { get; set; } = new();
        public Dictionary<string, Part> Spares { get; set; } = new();
        public RichText Notes { get; set; } = new();
        public Localized<string> Title { get; set; } = new();
    }
    /// <summary>
    /// Every member is nullable, so null means "leave this unchanged" when the change is applied.
    /// </summary>
    public class PartChange { public string? Name { get; set; } public int? Count { get; set; } }
    public class CarChange
    {
        public string? Name { get; set; }
        public int? Year { get; set; }
        /// <summary>
        /// Enum values arrive as strings here and are parsed into the target's Paint and Paint?
        /// properties.
        /// </summary>
        public string? Paint { get; set; }
        public string? Trim { get; set; }
        public List<PartChange>? Parts { get; set; }
        public Dictionary<string, string>? Counts { get; set; }
        public Dictionary<string, PartChange>? Spares { get; set; }
        public RichText? Notes { get; set; }
        public Localized<string>? Title { get; set; }
    }
    public class CarView { public string Name { get; set; } = ""; public int Year { get; set; } }

    [Fact]
    public void Map_copies_matching_properties_into_a_new_or_an_existing_object()
    {
        var mapper = new MixedMapper();
        var car = new Car { Name = "Miura", Year = 1968 };
        // The generic overload creates a new CarView, copying only the properties whose names
        // match on Car.
        var view = mapper.Map<CarView>(car);
        Assert.Equal(("Miura", 1968), (view.Name, view.Year));

        var existing = new CarView();
        // This overload fills an existing object instead of creating one.
        mapper.Map(existing, car);
        Assert.Equal(1968, existing.Year);
    }

    [Fact]
    public void ApplyChanges_merges_a_change_object_and_skips_nulls()
    {
        var car = new Car
        {
            Name = "Miura", Year = 1968,
            Parts = { new Part { Name = "seat", Count = 2 }, new Part { Name = "wheel", Count = 4 } },
            Counts = { ["doors"] = 2, ["seats"] = 2 },
            Spares = { ["tyre"] = new Part { Name = "tyre", Count = 1 } },
        };
        // Name is null, so "Miura" is kept. "Green" and "Red" become Paint values and "3" becomes
        // the int 3. The single PartChange merges into the first part, keeping "seat" and setting
        // Count 3, and the list ends with that one element. Dictionaries merge by key: "seats" and
        // the tyre's name survive, and "belt" is added.
        new MixedMapper().ApplyChanges(car, new CarChange
        {
            Year = 1969,
            Paint = "Green",
            Trim = "Red",
            Parts = new() { new PartChange { Count = 3 } },
            Counts = new() { ["doors"] = "3" },
            Spares = new() { ["tyre"] = new PartChange { Count = 2 }, ["belt"] = new PartChange { Name = "belt" } },
            Notes = RichText.FromPlainText("restored"),
            Title = new Localized<string> { ["en"] = "Miura P400" },
        });

        Assert.Equal(("Miura", 1969, Paint.Green, (Paint?)Paint.Red), (car.Name, car.Year, car.Paint, car.Trim));
        Assert.Equal(("seat", 3), (Assert.Single(car.Parts).Name, car.Parts[0].Count));
        Assert.Equal(3, car.Counts["doors"]);
        Assert.Equal(2, car.Counts["seats"]);
        Assert.Equal(("tyre", 2), (car.Spares["tyre"].Name, car.Spares["tyre"].Count));
        Assert.Equal("belt", car.Spares["belt"].Name);
        Assert.Equal("restored", car.Notes.ToString());
        Assert.Equal("Miura P400", car.Title.ToLocal("en"));
    }
}
