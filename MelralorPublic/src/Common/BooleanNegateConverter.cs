/*
 * WPF value converter that inverts a bool in both binding directions.
 */
using System;
using System.Windows.Data;

namespace Melralor.Public.Common
{
	public class BooleanNegateConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-bool value throws at this cast instead of converting.
			return !(bool)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}

		#endregion
	}
}
