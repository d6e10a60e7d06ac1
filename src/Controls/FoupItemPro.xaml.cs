/*
 * Shows one carrier's slots as WaferPro items and lets the operator check wafers by clicking and
 * move them by dragging onto another slot. Dependency properties supply the slots, counts, title
 * and two commands: WaferTransferOptionCommand is handed to each drag, and WaferTransferCommand
 * runs the transfer. A drag starts on mouse move with Dialog_Closing as its callback, a drop on a
 * slot goes through WaferDrag.DropOnSlot, and when the dialog closes with OK the option is
 * executed. The converters below turn list indexes into slot visibility and two-digit slot labels.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Torrozo.Core.Common;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.Controls;
using EfemUI.Dialog;

using MECF.Framework.Common.Equipment;

namespace EfemUI.Controls
{
    /// <summary>
    /// FoupItemPro.xaml 的交互逻辑
    /// </summary>
    public partial class FoupItemPro : UserControl
    {
        #region 依赖属性

        public static readonly DependencyProperty IsEnableTextMenu1Property =
            DependencyProperty.Register("IsEnableTextMenu1", typeof(bool), typeof(FoupItemPro), new PropertyMetadata(true));

        public static readonly DependencyProperty SlotsProperty =
            DependencyProperty.Register("Slots", typeof(IEnumerable), typeof(FoupItemPro), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ShowSlotsIndexProperty =
            DependencyProperty.Register("ShowSlotsIndex", typeof(Visibility), typeof(FoupItemPro), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty FoupCountProperty =
            DependencyProperty.Register("FoupCount", typeof(int), typeof(FoupItemPro), new PropertyMetadata(8));

        public static readonly DependencyProperty ShowControlProperty =
            DependencyProperty.Register("ShowControl", typeof(bool), typeof(FoupItemPro), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Defaults to 25 slots, the same total that ShowSlotItemConverter4 counts back from.
        /// </summary>
        public static readonly DependencyProperty SlotCountProperty =
            DependencyProperty.Register("SlotCount", typeof(int), typeof(FoupItemPro), new PropertyMetadata(25));

        /// <summary>
        /// Defaults to ModuleName.System until the host sets which module this carrier stands for.
        /// </summary>
        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(FoupItemPro), new PropertyMetadata(ModuleName.System));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(FoupItemPro), new PropertyMetadata(null));

        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register("WaferTransferCommand", typeof(ICommand), typeof(FoupItemPro), new PropertyMetadata(null));

        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register("WaferTransferOptionCommand", typeof(ICommand), typeof(FoupItemPro), new PropertyMetadata(null));

        #endregion

        /// <summary>
        /// Registered like the properties in the region above; a new control starts as NoCarrier.
        /// </summary>
        public static readonly DependencyProperty CarrierModeProperty =
          DependencyProperty.Register("CarrierMode", typeof(LoadPortCarrierMode), typeof(FoupItemPro), new PropertyMetadata(LoadPortCarrierMode.NoCarrier));

        public bool FristChick { get; set; } = true;
        /// <summary>
        /// Slot under the most recent mouse move over any slot.
        /// </summary>
        private WaferPro fristwafer;
        /// <summary>
        /// Slot that last received a drop; set in Slot_Drop.
        /// </summary>
        private WaferPro endwafer;
        public FoupItemPro()
        {
            // This creates root and Slot, so both DataContext assignments must follow it.
            InitializeComponent();

            root.DataContext = this;
            // Slot is pointed at this control as well, so its bindings read these properties
            // directly.
            Slot.DataContext = this;
        }

        /// <summary>
        /// 双击是否可以打开信息界面中Type
        /// </summary>
        public bool IsEnableTextMenu1
        {
            get => (bool)GetValue(IsEnableTextMenu1Property);
            set => SetValue(IsEnableTextMenu1Property, value);
        }

        public Visibility ShowSlotsIndex
        {
            get => (Visibility)GetValue(ShowSlotsIndexProperty);
            set => SetValue(ShowSlotsIndexProperty, value);
        }

        public int FoupCount
        {
            get => (int)GetValue(FoupCountProperty);
            set => SetValue(FoupCountProperty, value);
        }

        public bool ShowControl
        {
            get => (bool)GetValue(ShowControlProperty);
            set => SetValue(ShowControlProperty, value);
        }

        public IEnumerable Slots
        {
            get => (IEnumerable)GetValue(SlotsProperty);
            set => SetValue(SlotsProperty, value);
        }

        public int SlotCount
        {
            get => (int)GetValue(SlotCountProperty);
            set => SetValue(SlotCountProperty, value);
        }

        public ModuleName Station
        {
            get => (ModuleName)GetValue(StationProperty);
            set => SetValue(StationProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Receives the finished option only when the dialog closes with OK; see Dialog_Closing.
        /// </summary>
        public ICommand WaferTransferCommand
        {
            get => (ICommand)GetValue(WaferTransferCommandProperty);
            set => SetValue(WaferTransferCommandProperty, value);
        }

        /// <summary>
        /// Not invoked here; it is handed to WaferDrag.Start on every drag that starts from this
        /// control.
        /// </summary>
        public ICommand WaferTransferOptionCommand
        {
            get => (ICommand)GetValue(WaferTransferOptionCommandProperty);
            set => SetValue(WaferTransferOptionCommandProperty, value);
        }

        public LoadPortCarrierMode CarrierMode
        {
            get => (LoadPortCarrierMode)GetValue(CarrierModeProperty);
            set => SetValue(CarrierModeProperty, value);
        }



        /// <summary>
        /// The sender must be a WaferPro, or the cast throws. A slot whose wafer status is Empty
        /// cannot be toggled, so an empty slot never becomes checked here. e.Handled is left unset,
        /// so the click still reaches the element.
        /// </summary>
        private void lbItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var wafer = (WaferPro)sender;
            if (wafer.WaferItem.Status != WaferStatus.Empty)
            {
                wafer.WaferItem.IsChecked = !wafer.WaferItem.IsChecked;
            }
        }

        /// <summary>
        /// Pressing on a slot that holds a wafer and moving drags it. The slot or station it is
        /// dropped on writes itself into the option as the target; then the view model and, for a
        /// station, its EFEM picture choose what the transfer dialog offers, and the dialog asks.
        /// </summary>
        private void lbItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Assigned before the button and status checks, so this field changes on every move,
            // even when no button is pressed.
            fristwafer = (WaferPro)sender;
            // Empty slots are never a drag source; Dialog_Closing goes along as the callback for
            // the transfer dialog.
            if (e.LeftButton == MouseButtonState.Pressed && fristwafer.WaferItem.Status != WaferStatus.Empty)
                WaferDrag.Start(fristwafer, fristwafer.WaferItem, WaferTransferOptionCommand, Dialog_Closing);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = KeyInterop.VirtualKeyFromKey(e.Key);

        }


        /// <summary>
        /// A slot dragged from this or another carrier is dropped here: this slot becomes the
        /// target of the drag's option, unless it is the slot the drag came from.
        /// </summary>
        private void Slot_Drop(object sender, DragEventArgs e)
        {
            endwafer = (WaferPro)sender;
            WaferDrag.DropOnSlot(endwafer, e);
        }

        /// <summary>
        /// Runs the transfer when the operator closed the dialog with OK.
        /// </summary>
        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            // The sender must be the WaferTransferDialog. DialogResult is a nullable bool, so both
            // null and false skip the transfer, and the close itself is never cancelled here.
            var dialog = (WaferTransferDialog)sender;
            if (dialog.DialogResult == true)
                WaferTransferCommand.Execute(dialog.Option);
        }
    }

    /// <summary>
    /// Passes the first bound value through as an int; that value must be a boxed int, and any
    /// further values are ignored.
    /// </summary>
    public class ItemIndexConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int index = (int)values[0];

            return index;
        }

        /// <summary>
        /// The converters here are one-way; a binding that writes back through them gets
        /// NotSupportedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Returns a bool that is true when the item's index is below the count: with count 5, indexes
    /// 0 to 4 give true and 5 onward give false.
    /// </summary>
    public class ShowSlotItemConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Until both bindings have an int (while they are still loading) nothing is passed on.
            if (!(values[0] is int index) || !(values[1] is int count))
                return Binding.DoNothing;

            return index < count;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Counts from the far end of a fixed 25-item list, whatever SlotCount holds: an item shows
    /// when 25 - index - 1 &lt; count. With count 5, index 20 gives 4 &lt; 5 and is Visible, while
    /// index 19 gives 5 &lt; 5 and is Hidden, so only the last five items show. Hidden keeps the
    /// space of the items it hides, so the shown ones stay in place.
    /// </summary>
    public class ShowSlotItemConverter4 : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int index = (int)values[0];
            int count = (int)values[1];

            int total = 25;

            return total - index - 1 < count ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Turns a zero-based index into a one-based label of at least two digits: 0 gives "01", 9
    /// gives "10", and 99 gives "100".
    /// </summary>
    public class ItemIndexConverter4 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int index = (int)value;

            return (index + 1).ToString("D2");

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
