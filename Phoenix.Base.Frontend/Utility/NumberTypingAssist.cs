/*
 * Helps format a number string while it is being typed, following a CultureInfo fixed at
 * construction. RegroupIfNeeded ties the helpers together: FindWholePart locates the whole part
 * before the decimal separator, NeedsRegroup checks it for an overlong digit run, and Regroup
 * rebuilds it using the culture's group separator and sizes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Phoenix.Base.Frontend.Utility
{
	public class NumberTypingAssist
	{
		public CultureInfo CultureInfo { get; }

		public NumberTypingAssist()
		{
			CultureInfo = CultureInfo.CurrentUICulture;
		}

		public NumberTypingAssist(CultureInfo cultureInfo)
		{
			CultureInfo = cultureInfo;
		}

		public string AutoCorrectDecimalAndGroupingSeparators(string value)
		{
			// Where the decimal separator is a comma and the group separator is not a dot, a typed
			// dot is taken as the decimal point; spaces are then mapped to the group separator.
			if (CultureInfo.NumberFormat.NumberDecimalSeparator == "," && CultureInfo.NumberFormat.NumberGroupSeparator != ".")
			{
				value = value.Replace(".", ",");
			}

			if (CultureInfo.NumberFormat.NumberGroupSeparator != " ")
			{
				value = value.Replace(" ", CultureInfo.NumberFormat.NumberGroupSeparator);
			}

			return value;
		}

		/// <summary>
		/// For "1234,5" with a comma decimal separator, the separator is at index 4, so the result
		/// is (0, 3). Without a separator the range ends at the last character. An empty string, or
		/// a separator at index 0, gives (-1, -1).
		/// </summary>
		public (int, int) FindWholePart(string input)
		{
			int decPointLocation = input.LastIndexOf(CultureInfo.NumberFormat.NumberDecimalSeparator);
			if (decPointLocation == -1)
				decPointLocation = input.Length - 1;
			else
				decPointLocation--;

			if (decPointLocation == -1)
				return (-1, -1);

			int numberStart = 0;
			for (; numberStart < decPointLocation; numberStart++)
			{
				if (Char.IsDigit(input[numberStart])) break;
			}

			return (numberStart, decPointLocation);
		}

		public bool NeedsRegroup(string input)
		{
			// Quick and dirty
			int cnt = 0;
			// Scans from the right and returns true once more than three digits appear without a
			// group separator between them.
			for (int idx = input.Length - 1; idx >= 0; idx--)
			{
				char ch = input[idx];
				if (Char.IsDigit(ch))
				{
					cnt++;
					if (cnt > 3)
					{
						return true;
					}
				}
				else if (ch.ToString() == CultureInfo.NumberFormat.NumberGroupSeparator)
				{
					cnt = 0;
				}
			}

			return false;
		}

		public string Regroup(string input)
		{
			int[] groupSizes = CultureInfo.NumberFormat.NumberGroupSizes;

			int groupIdx = 0;
			int rollingGroupSizesIterator = groupSizes.FirstOrDefault();
			int rollingGroupSize = 0;

			StringBuilder result = new StringBuilder();
			// Keeps only digits, walking right to left, and inserts a separator before each digit
			// that overflows the current group size; the last entry in NumberGroupSizes repeats.
			// With sizes [3], "12345" builds "543,21", which is reversed below to "12,345".
			for (int idx = input.Length - 1; idx >= 0; idx--)
			{
				char ch = input[idx];
				if (Char.IsDigit(ch))
				{
					rollingGroupSize++;

					if (rollingGroupSizesIterator > 0 && rollingGroupSize > rollingGroupSizesIterator)
					{
						rollingGroupSize = 1; // include this number
						result.Append(CultureInfo.NumberFormat.NumberGroupSeparator);

						if (groupIdx < CultureInfo.NumberFormat.NumberGroupSizes.Length - 1)
						{
							groupIdx++;
							rollingGroupSizesIterator = CultureInfo.NumberFormat.NumberGroupSizes[groupIdx];
						}
					}

					result.Append(ch);
				}
			}

			return new String(result.ToString().Reverse().ToArray());
		}

		public string RegroupIfNeeded(string oldValueAsString, string newValueAsString)
		{
			// We need to understand where the whole part of the number is at, the number
			// parts around the decimal separator aren't our concern.
			(int start, int stop) = FindWholePart(newValueAsString);
			if (stop == -1)
				return newValueAsString; // nothing to format yet

			string wholePart = newValueAsString[start..(stop+1)];

			// Regroups when text was cut from the end (or is unchanged), or when text was appended
			// and the whole part needs regrouping. For example, old "1,234" and new "1,2345" gives
			// "12,345".
			if (oldValueAsString.StartsWith(newValueAsString) || (newValueAsString.StartsWith(oldValueAsString) && NeedsRegroup(wholePart)))
			{
				// We insert or remove a number, so we need to redo that. Any other case we just ignore
				return newValueAsString[0..start] + Regroup(wholePart) + newValueAsString[(stop+1)..];
			}

			return newValueAsString;
		}
	}
}
