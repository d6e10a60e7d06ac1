/*
 * Shows an item only when its position, counted from the far end, is below SlotCount.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EfemUI.Controls
{
    public class ShowSlotItemConverter3 : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Until both values are ints (while the bindings load) nothing is passed on.
            if (!(values[0] is int index) || !(values[1] is int SlotCount))
                return Binding.DoNothing;
            // With SlotCount 13, index 24 gives 0 and shows, while index 0 gives 24 and is Hidden,
            // which keeps its layout space.
            return 25 - index - 1 < SlotCount ? Visibility.Visible : Visibility.Hidden;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
