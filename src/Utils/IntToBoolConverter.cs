/*
 * Binding converter that unboxes the value as a Double and returns true only above 1000, so 1000.0
 * gives false and 1000.5 gives true. A boxed int throws on the cast, and ConvertBack always
 * returns false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GalbeTra.Utils
{
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((Double)value > 1000 ? 1 : 0) == 1 ? true : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
