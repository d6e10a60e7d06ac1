/*
 * A container control, like FoupListControl2, that exposes a carrier list, the load port, map and
 * wafer transfer commands, and several visibility and enable flags as dependency properties. The
 * inner root takes the control as its DataContext so the XAML binds to these properties. Apart
 * from FoupCount, which counts the bound list, every member is a plain dependency property
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Sorter.UI.Controls;
using MECF.Framework.Common.Equipment;

namespace EfemUI.Controls
{
    /// <summary>
    /// FoupListControlPro.xaml 的交互逻辑
    /// </summary>
    public partial class FoupListControlPro : UserControl
    {
        public FoupListControlPro()
        {
            InitializeComponent();
            // The control's own DataContext stays inherited, so bindings set on a
            // FoupListControlPro element still resolve against the outer view model.
            root.DataContext = this;
        }
        #region IsEnableTextMenu1

        public static readonly DependencyProperty IsEnableTextMenu1Property =
                DependencyProperty.Register("IsEnableTextMenu1", typeof(bool), typeof(FoupListControlPro),
                       new PropertyMetadata(true));

        public bool IsEnableTextMenu1
        {
            get { return (bool)GetValue(IsEnableTextMenu1Property); }
            set { SetValue(IsEnableTextMenu1Property, value); }
        }

        #endregion
        /// <summary>
        /// Counted by enumerating FoupList on every read; for example, a list of four items gives
        /// 4. It needs FoupList to be set, because Count() on null throws ArgumentNullException.
        /// Being a plain property, it raises no change notice when FoupList changes.
        /// </summary>
        public int FoupCount => FoupList.Count();

        #region Dependency property
        /// <summary>
        /// Defaults to null until bound.
        /// </summary>
        public static readonly DependencyProperty FoupListProperty =
            DependencyProperty.Register("FoupList", typeof(IEnumerable<FoupListItem>), typeof(FoupListControlPro), new PropertyMetadata(null));

        public static readonly DependencyProperty LoadPortCommandProperty =
            DependencyProperty.Register("LoadPortCommand", typeof(ICommand), typeof(FoupListControlPro), new PropertyMetadata(null));

        public static readonly DependencyProperty MapCommandProperty =
            DependencyProperty.Register("MapCommand", typeof(ICommand), typeof(FoupListControlPro), new PropertyMetadata(null));

        /// <summary>
        /// The commands default to null, and none of them is invoked in this class's code.
        /// </summary>
        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register("WaferTransferCommand", typeof(ICommand), typeof(FoupListControlPro), new PropertyMetadata(null));

        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register("WaferTransferOptionCommand", typeof(ICommand), typeof(FoupListControlPro), new PropertyMetadata(null));

        /// <summary>
        /// ShowMap, ShowControl, ShowAction, IsEnableMap and IsEnableTextMenu1 all default to true,
        /// so each one starts true until a binding sets it.
        /// </summary>
        public static readonly DependencyProperty ShowMapProperty =
            DependencyProperty.Register("ShowMap", typeof(bool), typeof(FoupListControlPro), new PropertyMetadata(true));


        /// <summary>
        /// FrameworkPropertyMetadataOptions.None asks for no layout or render pass when the value
        /// changes; any visible effect comes only from the XAML bindings.
        /// </summary>
        public static readonly DependencyProperty ShowControlProperty =
            DependencyProperty.Register("ShowControl", typeof(bool), typeof(FoupListControlPro),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None));


        public static readonly DependencyProperty ShowActionProperty =
            DependencyProperty.Register("ShowAction", typeof(bool), typeof(FoupListControlPro), new PropertyMetadata(true));

        public bool ShowControl
        {
            get { return (bool)GetValue(ShowControlProperty); }
            set { SetValue(ShowControlProperty, value); }
        }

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

        public ICommand MapCommand
        {
            get { return (ICommand)GetValue(MapCommandProperty); }
            set { SetValue(MapCommandProperty, value); }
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

        public bool ShowMap
        {
            get { return (bool)GetValue(ShowMapProperty); }
            set { SetValue(ShowMapProperty, value); }
        }

        #region Dependency property

        /// <summary>
        /// Registered in this region but wrapped by IsEnableMap further down. The registered name
        /// string and the wrapper name must match for XAML to reach the value.
        /// </summary>
        public static readonly DependencyProperty IsEnableMapProperty =
               DependencyProperty.Register("IsEnableMap", typeof(bool), typeof(FoupListControlPro),
                      new PropertyMetadata(true));

        public bool ShowAction
        {
            get { return (bool)GetValue(ShowActionProperty); }
            set { SetValue(ShowActionProperty, value); }
        }
        #endregion

        #region Dependency property

        public bool IsEnableMap
        {
            get { return (bool)GetValue(IsEnableMapProperty); }
            set { SetValue(IsEnableMapProperty, value); }
        }
        #endregion
    }
}
