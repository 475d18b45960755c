/*
 * Binding converter that turns a bound value into an Int32; converting back is not supported and
 * throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace RadialSoftenLib
{
    public class IntegerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For a double, ToInt32 rounds half to even, so 2.5 gives 2 and 3.5 gives 4.
            return System.Convert.ToInt32(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
