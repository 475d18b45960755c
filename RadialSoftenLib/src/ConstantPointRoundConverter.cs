using System;
using System.Windows.Data;
using System.Globalization;


namespace RadialSoftenLib
{
    /// <summary>
    /// Converter that converter double values to string and rounds them to fixed number figures after decimal separator.
    /// Rounding method is Decimal sematic.
    /// </summary>
    public class ConstantPointRoundConverter : IValueConverter
    {
        /// <summary>
        /// Always returns two fractional digits in the text; the parameter only sets where
        /// Math.Round cuts before formatting.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int fractionalDigits = System.Convert.ToInt32(parameter);
            // A negative digit count would make Math.Round throw, so it is rejected here with its
            // own message.
            if (fractionalDigits < 0)
                throw new ApplicationException("Fractional digit count cannot be less than 0");

            decimal res;

            // AwayFromZero rounds midpoints up in magnitude, for example 2.345 with 2 digits gives
            // 2.35 and not the banker's 2.34.
            res = Math.Round(System.Convert.ToDecimal(value), fractionalDigits, MidpointRounding.AwayFromZero);
            return res.ToString("0.00");
        }

        public  object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
