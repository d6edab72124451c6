/*
 * Static helpers that turn a value into text and back, choosing converters the same way
 * AppSettings does.
 */
using System.ComponentModel;

namespace Dialogs
{
	public static class ValueConverter
	{
		public static string ToText(object value)
		{
			if (value == null)
			{
				// Null becomes an empty string, matching how Save stores null entries.
				return "";
			}
			TypeConverter converter;
			if (value is int[])
			{
				converter = new IntArrayConverter();
			}
			else
			{
				converter = TypeDescriptor.GetConverter(value);
			}
			return converter.ConvertToString(value);
		}

		/// <summary>
		/// Unlike GetSetting, it has no default or cache, and text the converter cannot parse
		/// throws.
		/// </summary>
		public static T FromText<T>(string text)
		{
			TypeConverter converter;
			if (typeof(T) == typeof(int[]))
			{
				converter = new IntArrayConverter();
			}
			else
			{
				converter = TypeDescriptor.GetConverter(typeof(T));
			}
			return (T)converter.ConvertFromString(text);
		}
	}

}
