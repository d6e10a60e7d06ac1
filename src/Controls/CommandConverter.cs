/*
 * Combines a binding's string value with the converter parameter into one comma-separated string,
 * and passes every other value through unchanged in both directions.
 */
using System;
using System.Windows.Data;

namespace EfemUI.Controls
{
    public class CommandConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                if (parameter != null)
                {
                    // The parameter comes first, so parameter "A" and value "B" give "A,B".
                    return string.Format("{0},{1}", parameter, value);
                }
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
