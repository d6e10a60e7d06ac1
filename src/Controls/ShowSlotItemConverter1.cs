using System;
using System.Globalization;
using System.Windows.Data;

namespace EfemUI.Controls
{
    public class ShowSlotItemConverter1 : IMultiValueConverter
    {
        /// <summary>
        /// Returns true only while the index is below SlotCount; with SlotCount 25, indexes 0 to 24
        /// show. Both values must be boxed ints.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var index = (int)values[0];
            var SlotCount = (int)values[1];
            return index < SlotCount ? true : false;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
