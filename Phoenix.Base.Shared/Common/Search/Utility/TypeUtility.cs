/*
 * Converts loosely typed values, often strings taken from filter requests, to a target CLR type.
 * ConvertValue checks its cases in a fixed order: same type, plain object, enum, nullable, int,
 * DateTime, other value types, arrays, generic lists, assignable references, and object. Anything
 * left over goes to Convert.ChangeType. A null input becomes zero, a default value,
 * DateTime.MinValue or null, depending on the branch it reaches. Arrays, lists and nullables call
 * the method again for each element or for the underlying type.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Phoenix.Common.Search.Utility;

public static class TypeUtility
{
    public static object? ConvertValue(object? originalValue, Type desiredType)
    {
        var originalType = originalValue?.GetType();

        // An exact type match is returned unchanged. A null input has no type, so it never matches
        // here.
        if (originalType == desiredType)
        {
            return originalValue;
        }

        // An instance whose runtime type is exactly object is passed through without conversion,
        // whatever the target type.
        if (originalType == typeof(object))
        {
            return originalValue;
        }

        // Enums are parsed by name or by numeric string. A null input becomes an empty string,
        // which Enum.Parse rejects with an exception. A nullable enum target is not itself an
        // enum, so it takes the nullable branch and then recurses here.
        if (desiredType.IsEnum)
        {
            return Enum.Parse(desiredType, originalValue?.ToString() ?? "");
        }

        // For a nullable target, null stays null and anything else is converted to the underlying
        // type; for example, "7" to int? yields 7.
        var nullableUnderlyingType = Nullable.GetUnderlyingType(desiredType);

        if (nullableUnderlyingType != null)
        {
            if (originalValue == null)
            {
                return null;
            }

            return ConvertValue(originalValue, nullableUnderlyingType);
        }

        // int has its own branch so that null becomes 0. Other inputs go through
        // Convert.ChangeType, which parses strings using the current culture.
        if (desiredType == typeof(int))
        {
            if (originalValue == null)
            {
                return 0;
            }

            return Convert.ChangeType(originalValue, desiredType);
        }

        // Dates go through their string form and are parsed with the invariant culture, then
        // adjusted to UTC; for example, a time with a +02:00 offset comes back two hours earlier.
        // Null or unparsable text returns DateTime.MinValue instead of throwing.
        if (desiredType == typeof(DateTime))
        {
            if (originalValue == null)
            {
                return DateTime.MinValue;
            }

            // Calling this again with typeof(string) returns a string input unchanged and sends
            // anything else through Convert.ChangeType.
            var dateString = ConvertValue(originalValue, typeof(string)) as string;

            if (!DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var dateTime))
            {
                return DateTime.MinValue;
            }

            return dateTime;
        }

        // For any other value type, null becomes the type's default, such as 0.0 for double.
        // Otherwise Convert.ChangeType is used, and it throws on text it cannot parse.
        if (desiredType.IsValueType)
        {
            if (originalValue == null)
            {
                return Activator.CreateInstance(desiredType);
            }

            return Convert.ChangeType(originalValue, desiredType);
        }

        // Arrays are converted element by element into a new array of the element type, and input
        // that is not enumerable gives null. Because a string is enumerable, converting "ab" to
        // char[] yields 'a' and 'b'.
        if (desiredType.IsArray)
        {
            if (originalValue == null)
            {
                return null;
            }

            if (originalValue is not System.Collections.IEnumerable objects)
            {
                return null;
            }

            var originals = objects.OfType<object>().ToList();

            var arrayType = desiredType.GetElementType()!;
            var array = Array.CreateInstance(arrayType, originals.Count);

            for (var index = 0; index < array.Length; index++)
            {
                array.SetValue(ConvertValue(originals[index], arrayType), index);
            }

            return array;
        }

        // Generic list targets get a new instance filled with converted elements; for example, a
        // string array of "1" and "2" becomes a List<int> holding 1 and 2.
        if (typeof(System.Collections.IList).IsAssignableFrom(desiredType) && desiredType.IsGenericType)
        {
            if (originalValue == null)
            {
                return null;
            }

            var value = (System.Collections.IList)Activator.CreateInstance(desiredType)!;

            if (originalValue is not System.Collections.IEnumerable objects)
            {
                return null;
            }

            var elementType = desiredType.GetGenericArguments()[0];
            var originals = objects.OfType<object>().ToList();

            foreach (var original in originals)
            {
                value.Add(ConvertValue(original, elementType));
            }

            return value;
        }

        // Input that is already assignable to the target is returned as it is; for example, a
        // List<int> requested as IEnumerable<int>.
        if (desiredType.IsAssignableFrom(originalType))
        {
            return originalValue;
        }

        if (desiredType == typeof(object))
        {
            return originalValue;
        }

        // This is the last resort. If Convert.ChangeType fails, the method throws a new exception
        // naming both types, with the original exception kept as the inner exception.
        try
        {
            return Convert.ChangeType(originalValue, desiredType);
        }
        catch (Exception e)
        {
            throw new Exception($"Unable to convert `{originalValue?.GetType()?.FullName ?? "null"}` to `{desiredType.FullName}`.", e);
        }
    }
}
