/*
 * TypeConverter between int[] and semicolon-separated text, for example {360, 80} to "360;80" and
 * back. AppSettings and ValueConverter pick it explicitly for int[] instead of using the converter
 * registered for the type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Dialogs
{
	public class IntArrayConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				string text = (string) value;
				string[] parts = text.Split(new char[] {';'});
				List<int> numbers = new List<int>();
				foreach (string part in parts)
				{
					// Empty parts are skipped, so "" gives an empty array and "1;;2" gives {1, 2}.
					// A non-numeric part makes int.Parse throw FormatException.
					if (!string.IsNullOrEmpty(part))
					{
						numbers.Add(int.Parse(part));
					}
				}
				return numbers.ToArray();
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is int[])
			{
				int[] values = (int[]) value;
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				foreach (int number in values)
				{
					// The separator goes only between numbers, so there is no trailing semicolon
					// and an empty array gives "".
					if (builder.Length > 0)
					{
						builder.Append(";");
					}
					builder.Append(number.ToString());
				}
				return builder.ToString();
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}
