using System;
using System.ComponentModel;
using System.Globalization;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
	/// <summary>
	/// Reads a rectangle written in XAML as "left,top,right,bottom".
	/// </summary>
	internal class HRectangleTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string str = value as string;

			if (!String.IsNullOrEmpty(str))
			{
				string[] values = str.Split(',');
				return new HRectangle(
					double.Parse(values[0], CultureInfo.InvariantCulture), double.Parse(values[1], CultureInfo.InvariantCulture),
					double.Parse(values[2], CultureInfo.InvariantCulture), double.Parse(values[3], CultureInfo.InvariantCulture));
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
