/*
 * Labels items counted down from 25 as two-digit text.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EfemUI.Controls
{
    public class ItemIndexConverter3 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = (int) value;

            // Index 0 gives "25" and index 24 gives "01"; the D2 format pads the number to two
            // digits.
            return (25 - index).ToString("D2");
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
