using System;
using System.Collections;

namespace Phoenix.Common.Mapper;

public partial class MixedMapper
{
	private void ApplyDictionaryChanges(IDictionary targetDictionary, IDictionary sourceDictionary)
	{
		// The target must be a generic dictionary; argument index 1 is its value type.
		var valueType = targetDictionary.GetType().GetGenericArguments()[1];
		var itemType = StripNullableType(valueType);

		// walk through source entries, merging into the target entry with the same key
		// basic values are replaced, others are created if missing and merged recursively
		foreach (DictionaryEntry entry in sourceDictionary)
		{
			// A null source value marks no change, so the existing target entry is kept.
			if (entry.Value is null)
				continue;

			if (itemType.IsEnum)
			{
				// Enum values are parsed from text, so the source may hold names or numeric
				// strings. An unknown name throws.
				targetDictionary[entry.Key] = Enum.Parse(itemType, entry.Value.ToString() ?? "");
				continue;
			}

			if (IsBasic(itemType))
			{
				targetDictionary[entry.Key] = ConvertValue(entry.Value, itemType);
				continue;
			}

			// Complex values merge into the existing entry, so keys absent from the source stay
			// untouched.
			var model = targetDictionary.Contains(entry.Key) ? targetDictionary[entry.Key] : null;
			if (model is null)
			{
				model = Activator.CreateInstance(valueType);
				targetDictionary[entry.Key] = model;
			}

			ApplyChanges(model!, entry.Value);
		}
	}
}
