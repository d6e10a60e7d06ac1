using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using EfemUI.Dialog;
using MECF.Framework.Common.Equipment;
using Torrozo.Core.Common;
using Torrozo.Sorter.UI.Controls;

namespace EfemUI.Controls
{
    /// <summary>
    /// The wafer drag of the slot controls and station tiles: the drag carries a
    /// WaferTransferOption, and the slot or station it is dropped on writes itself into the option
    /// as the target.
    /// </summary>
    internal static class WaferDrag
    {
        /// <summary>
        /// Drags the wafer of a slot or station (source). Dropped on another slot or a station, the
        /// view model (optionCommand) and, for a station, its EFEM picture choose what the transfer
        /// dialog offers, and the dialog asks; its Closing goes to closing.
        /// </summary>
        public static void Start(FrameworkElement source, WaferInfo wafer, ICommand optionCommand, CancelEventHandler closing)
        {
            var option = new WaferTransferOption { FromStation = wafer.Station, FromSlot = wafer.SlotID };
            var data = new DataObject(option);
            DragDrop.DoDragDrop(source, data, DragDropEffects.Move);
            if (option.ToSlot == 0)
                return;
            optionCommand.Execute(option);
            (data.GetData(typeof(EFEMBase)) as EFEMBase)?.ApplyWaferTransferOption(option);
            var dialog = new WaferTransferDialog(option);
            dialog.Closing += closing;
            dialog.ShowDialog();
        }

        /// <summary>
        /// A drop on a slot makes it the target, unless it is the slot the drag came from.
        /// </summary>
        public static void DropOnSlot(WaferPro slot, DragEventArgs e)
        {
            var option = e.Data.GetData(typeof(WaferTransferOption)) as WaferTransferOption;
            if (option == null || (option.FromStation == slot.WaferItem.Station && option.FromSlot == slot.WaferItem.SlotID))
                return;
            option.ToStation = slot.WaferItem.Station;
            option.ToSlot = slot.WaferItem.SlotID;
        }

        /// <summary>
        /// A drop on a station of an EFEM picture makes that station and slot the target, unless the
        /// drag came from there, and hands the picture on with the drag data.
        /// </summary>
        public static void DropOnStation(FrameworkElement station, ModuleName name, int slot, DragEventArgs e)
        {
            var option = e.Data.GetData(typeof(WaferTransferOption)) as WaferTransferOption;
            if (option == null || (option.FromStation == name && option.FromSlot == slot))
                return;
            option.ToStation = name;
            option.ToSlot = slot;
            DependencyObject picture = station;
            while (picture != null && !(picture is EFEMBase))
                picture = VisualTreeHelper.GetParent(picture);
            if (picture != null)
                e.Data.SetData(typeof(EFEMBase), picture);
        }
    }
}
