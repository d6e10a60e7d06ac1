using System;
using System.Globalization;
using System.Windows.Data;

namespace EfemUI.Controls
{
    public class ShowSlotItemConverter1 : IMultiValueConverter
    {
        /// <summary>
        /// Returns true only while the index is below SlotCount; with SlotCount 25, indexes 0 to 24
        /// show. Until both values are ints (while the bindings load) nothing is passed on.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(values[0] is int index) || !(values[1] is int SlotCount))
                return Binding.DoNothing;
            return index < SlotCount ? true : false;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
