/*
 * Converts a string to the HGeographyUnit member of the same name, ignoring case; CanConvertFrom
 * refuses every other source type.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace AlneRia.SilverlightViewer
{
	internal class HGeographyUnitConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(String);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(AlneRia.Core.HGeographyUnit);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string str = value as string;

			// Null or empty text is not parsed but handed to the base converter; a name that
			// matches no member makes Enum.Parse throw an ArgumentException.
			if (!String.IsNullOrEmpty(str))
			{
				return Enum.Parse(typeof(AlneRia.Core.HGeographyUnit), str, true);
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
