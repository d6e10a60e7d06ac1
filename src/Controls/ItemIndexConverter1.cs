/*
 * Turns an item index into its reversed position among 25 items.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EfemUI.Controls
{
    public class ItemIndexConverter1 : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index = (int)values[0];
            // Index 0 gives 24 and index 24 gives 0; a first value that is not an int fails the
            // cast.
            return 24 - index;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
