/*
 * A container control that passes a list of carrier items, plus the load port, map and wafer
 * transfer commands, from its bindings to its own XAML. It holds no logic: every member is a
 * dependency property wrapper with a plain get and set. The commands default to null until bound.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Sorter.UI.Controls;
using MECF.Framework.Common.Equipment;

namespace EfemUI.Controls
{
    /// <summary>
    /// FoupListControl2.xaml 的交互逻辑
    /// </summary>
    public partial class FoupListControl2 : UserControl
    {
        public FoupListControl2()
        {
            InitializeComponent();
            // Only the inner root takes this control as its DataContext, so the XAML binds to
            // these properties. Bindings set on the control element itself still resolve against
            // the outer view model.
            root.DataContext = this;
        }

        #region Dependency property

        /// <summary>
        /// Defaults to null. It is typed as IEnumerable of FoupListItem, so any sequence of items
        /// can be bound.
        /// </summary>
        public static readonly DependencyProperty FoupListProperty =
            DependencyProperty.Register("FoupList", typeof(IEnumerable<FoupListItem>), typeof(FoupListControl2), new PropertyMetadata(null));

        public static readonly DependencyProperty LoadPortCommandProperty =
            DependencyProperty.Register("LoadPortCommand", typeof(ICommand), typeof(FoupListControl2), new PropertyMetadata(null));

        /// <summary>
        /// WaferTransferCommand and WaferTransferOptionCommand share their names with the matching
        /// properties on the carrier and station controls.
        /// </summary>
        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register("WaferTransferCommand", typeof(ICommand), typeof(FoupListControl2), new PropertyMetadata(null));

        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register("WaferTransferOptionCommand", typeof(ICommand), typeof(FoupListControl2), new PropertyMetadata(null));

        public static readonly DependencyProperty MapCommandProperty =
            DependencyProperty.Register("MapCommand", typeof(ICommand), typeof(FoupListControl2), new PropertyMetadata(null));

        /// <summary>
        /// ShowAction is the only property here with a non-null default, which is true.
        /// </summary>
        public static readonly DependencyProperty ShowActionProperty =
            DependencyProperty.Register("ShowAction", typeof(bool), typeof(FoupListControl2), new PropertyMetadata(true));

        #endregion



        public IEnumerable<FoupListItem> FoupList
        {
            get { return (IEnumerable<FoupListItem>)GetValue(FoupListProperty); }
            set { SetValue(FoupListProperty, value); }
        }

        public ICommand LoadPortCommand
        {
            get { return (ICommand)GetValue(LoadPortCommandProperty); }
            set { SetValue(LoadPortCommandProperty, value); }
        }

        public ICommand WaferTransferCommand
        {
            get { return (ICommand)GetValue(WaferTransferCommandProperty); }
            set { SetValue(WaferTransferCommandProperty, value); }
        }

        public ICommand WaferTransferOptionCommand
        {
            get { return (ICommand)GetValue(WaferTransferOptionCommandProperty); }
            set { SetValue(WaferTransferOptionCommandProperty, value); }
        }

        public ICommand MapCommand
        {
            get { return (ICommand)GetValue(MapCommandProperty); }
            set { SetValue(MapCommandProperty, value); }
        }

        public bool ShowAction
        {
            get { return (bool)GetValue(ShowActionProperty); }
            set { SetValue(ShowActionProperty, value); }
        }

    }
}
