/*
 * Binding converter that maps an int to a Color: 1, 2 and 3 each get their own hex colour, and any
 * other int gets #FFFFFF. The value must be a boxed Int32, so null or another numeric type throws
 * on the cast. ConvertBack ignores its input and returns #FFFFFF.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GalbeTra.Utils
{
    public class IntColorConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((Int32)value)
            {
                case 1:
                    return Color.FromHex("#B7FDC0");
                case 2:
                    return Color.FromHex("#FFF9B6");
                case 3:
                    return Color.FromHex("#FF8471");
                default:
                    return Color.FromHex("#FFFFFF");
            }

        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Color.FromHex("#FFFFFF");
        }
    }
}
