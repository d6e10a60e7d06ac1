/*
 * A column of carrier slots whose slot elements are WaferPro. A left press on a slot holding a
 * wafer flips its checked state. Pressing and moving starts a drag through WaferDrag, which
 * carries the option command and Dialog_Closing as its callback; a drop on a slot goes to
 * WaferDrag.DropOnSlot. When the transfer dialog closes with OK, the transfer command runs with
 * the dialog's option. The dependency properties bring in the slots, slot and carrier counts,
 * station, title, carrier mode and display switches from bindings.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.Common;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.Event;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.Controls;
using EfemUI.Dialog;
using MECF.Framework.Common.Equipment;
using MECF.Framework.Common.IOCore;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;

namespace EfemUI.Controls
{
    /// <summary>
    /// FoupItemPro1.xaml 的交互逻辑
    /// </summary>
    public partial class FoupItemPro1 : UserControl
    {
        /// <summary>
        /// Remembers the slot the latest drag started from. It is set on every mouse move over a
        /// slot, whether or not the button is pressed.
        /// </summary>
        private WaferPro fristwafer;
        /// <summary>
        /// Remembers the slot the latest drop landed on.
        /// </summary>
        private WaferPro endwafer;

        public bool FristChick { get; set; } = true;

        #region Propaty

        public static readonly DependencyProperty IsEnableTextMenu1Property =
        DependencyProperty.Register("IsEnableTextMenu1", typeof(bool), typeof(FoupItemPro1),
               new PropertyMetadata(true));

        public bool IsEnableTextMenu1
        {
            get { return (bool)GetValue(IsEnableTextMenu1Property); }
            set { SetValue(IsEnableTextMenu1Property, value); }
        }

        /// <summary>
        /// Defaults to null. It is typed as a plain IEnumerable, so any sequence can be bound.
        /// </summary>
        public static readonly DependencyProperty SlotsProperty =
            DependencyProperty.Register("Slots", typeof(IEnumerable), typeof(FoupItemPro1), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Defaults to Collapsed, which takes no layout space, rather than Hidden.
        /// </summary>
        public static readonly DependencyProperty ShowSlotsIndexProperty =
        DependencyProperty.Register("ShowSlotsIndex", typeof(Visibility), typeof(FoupItemPro1), new PropertyMetadata(Visibility.Collapsed));

        public Visibility ShowSlotsIndex
        {
            get { return (Visibility)GetValue(ShowSlotsIndexProperty); }
            set { SetValue(ShowSlotsIndexProperty, value); }
        }

        public static readonly DependencyProperty FoupCountProperty =
        DependencyProperty.Register("FoupCount", typeof(int), typeof(FoupItemPro1), new PropertyMetadata(8));

        public int FoupCount
        {
            get { return (int)GetValue(FoupCountProperty); }
            set { SetValue(FoupCountProperty, value); }
        }

        public static readonly DependencyProperty ShowControlProperty =
            DependencyProperty.Register("ShowControl", typeof(bool), typeof(FoupItemPro1),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None));

        public bool ShowControl
        {
            get { return (bool)GetValue(ShowControlProperty); }
            set { SetValue(ShowControlProperty, value); }
        }

        public IEnumerable Slots
        {
            get { return (IEnumerable)GetValue(SlotsProperty); }
            set { SetValue(SlotsProperty, value); }
        }

        /// <summary>
        /// Defaults to 25. ItemIndexConverter3 and ShowSlotItemConverter3 in this namespace also
        /// work from a fixed 25.
        /// </summary>
        public static readonly DependencyProperty SlotCountProperty =
            DependencyProperty.Register("SlotCount", typeof(int), typeof(FoupItemPro1), new PropertyMetadata(25));

        public int SlotCount
        {
            get { return (int)GetValue(SlotCountProperty); }
            set { SetValue(SlotCountProperty, value); }
        }

        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(FoupItemPro1), new PropertyMetadata(ModuleName.System));

        public ModuleName Station
        {
            get { return (ModuleName)GetValue(StationProperty); }
            set { SetValue(StationProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(FoupItemPro1), new PropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register("WaferTransferCommand", typeof(ICommand), typeof(FoupItemPro1), new PropertyMetadata(null));

        public ICommand WaferTransferCommand
        {
            get { return (ICommand)GetValue(WaferTransferCommandProperty); }
            set { SetValue(WaferTransferCommandProperty, value); }
        }

        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register("WaferTransferOptionCommand", typeof(ICommand), typeof(FoupItemPro1), new PropertyMetadata(null));

        public ICommand WaferTransferOptionCommand
        {
            get { return (ICommand)GetValue(WaferTransferOptionCommandProperty); }
            set { SetValue(WaferTransferOptionCommandProperty, value); }
        }

        /// <summary>
        /// Defaults to Absent until a carrier mode is bound.
        /// </summary>
        public static readonly DependencyProperty CarrierModeProperty =
            DependencyProperty.Register("CarrierMode", typeof(LoadPortCarrierMode), typeof(FoupItemPro1), new PropertyMetadata(LoadPortCarrierMode.Absent));

        public LoadPortCarrierMode CarrierMode
        {
            get { return (LoadPortCarrierMode)GetValue(CarrierModeProperty); }
            set { SetValue(CarrierModeProperty, value); }
        }

        #endregion

        public FoupItemPro1()
        {
            InitializeComponent();
            // Both named elements take this control as their DataContext, so their bindings read
            // its own properties. The control's own DataContext stays inherited, so bindings
            // written on a FoupItemPro1 element still resolve against the outer view model.
            root.DataContext = this;
            Slot.DataContext = this;
        }

        #region mouse click
        private void lbItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler must be attached to WaferPro elements, because sender is cast to that
            // type.
            var wafer = (WaferPro) sender;
            // Empty slots are ignored, so only a slot holding a wafer can be selected or
            // deselected. Each press flips the current state.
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
            // Set before the button check, so this field follows the mouse even when no drag
            // starts.
            fristwafer = (WaferPro)sender;
            // Moving with the left button held over a non-empty slot starts the drag.
            // Dialog_Closing travels with the drag, so the transfer runs only after the dialog's
            // OK.
            if (e.LeftButton == MouseButtonState.Pressed && fristwafer.WaferItem.Status != WaferStatus.Empty)
                WaferDrag.Start(fristwafer, fristwafer.WaferItem, WaferTransferOptionCommand, Dialog_Closing);
        }
        #endregion

        #region key board control
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            int key = KeyInterop.VirtualKeyFromKey(e.Key);

        }

        #endregion

        #region Drag and Drop

        /// <summary>
        /// A slot dragged from this or another carrier is dropped here: this slot becomes the
        /// target of the drag's option, unless it is the slot the drag came from.
        /// </summary>
        private void Slot_Drop(object sender, DragEventArgs e)
        {
            // Recorded in endwafer before the drop is handed to WaferDrag.
            endwafer = (WaferPro)sender;
            WaferDrag.DropOnSlot(endwafer, e);
        }

        #endregion

        #region wafer operation

        /// <summary>
        /// Runs the transfer when the operator closed the dialog with OK.
        /// </summary>
        private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The sender is the dialog raising its Closing event. DialogResult is a nullable bool,
            // so only an explicit true runs the transfer, using the option the dialog holds.
            var dialog = (WaferTransferDialog)sender;
            if (dialog.DialogResult == true)
                WaferTransferCommand.Execute(dialog.Option);
        }

        #endregion
    }
}
