/*
 * Code-behind for a WPF user control that shows FoupListItem entries and exposes command and flag
 * dependency properties for a host to bind. Its members and defaults match the Pro3 variant:
 * IsShow starts false, the other booleans start true, and the commands and FoupList start null.
 * The constructor loads the markup and then assigns the control as the DataContext of its root
 * element. Markup bindings therefore read these properties, while the control keeps the
 * DataContext inherited from its parent. FoupCount is derived on demand from FoupList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Sorter.UI.Controls;

namespace EfemUI.Controls
{
    /// <summary>
    /// Interaction logic for FoupListControlPro4.xaml
    /// </summary>
    public partial class FoupListControlPro4 : UserControl
    {

        public FoupListControlPro4()
        {
            // This call creates root along with the rest of the markup tree, which is why the
            // assignment after it cannot come first.
            InitializeComponent();
            // Scoping the DataContext to root, rather than to the control, lets the parent bind
            // the control's own properties from its view model.
            root.DataContext = this;
        }

        /// <summary>
        /// Default true. The wrapper only forwards to GetValue/SetValue, because the property
        /// system sets values from bindings and styles without calling it.
        /// </summary>
        public bool IsEnableTextMenu1
        {
            get { return (bool)GetValue(IsEnableTextMenu1Property); }
            set { SetValue(IsEnableTextMenu1Property, value); }
        }
        public static readonly DependencyProperty IsEnableTextMenu1Property =
            DependencyProperty.Register("IsEnableTextMenu1", typeof(bool), typeof(FoupListControlPro4), new PropertyMetadata(true));


        #region Properties

        /// <summary>
        /// Plain forwarding setter. Bindings and styles set IsShowProperty directly, so code placed
        /// here would miss those changes.
        /// </summary>
        public bool IsShow
        {
            get { return (bool)GetValue(IsShowProperty); }
            set
            {
                SetValue(IsShowProperty, value);
            }
        }

        /// <summary>
        /// Result equals the number of items currently in FoupList, found by walking the sequence
        /// on every read. It throws if FoupList is still null, its registered default. No
        /// notification is raised, so bound UI shows the count only from when the binding last read
        /// it.
        /// </summary>
        public int FoupCount { get { return FoupList.Count(); } }

        public IEnumerable<FoupListItem> FoupList
        {
            get { return (IEnumerable<FoupListItem>)GetValue(FoupListProperty); }
            set { SetValue(FoupListProperty, value); }
        }

        /// <summary>
        /// None of the command properties is executed in this file. They default to null until the
        /// host supplies them.
        /// </summary>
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

        public bool ShowAction
        {
            get { return (bool)GetValue(ShowActionProperty); }
            set { SetValue(ShowActionProperty, value); }
        }
        public bool ShowControl
        {
            get { return (bool)GetValue(ShowControlProperty); }
            set { SetValue(ShowControlProperty, value); }
        }
        public bool IsEnableMap
        {
            get { return (bool)GetValue(IsEnableMapProperty); }
            set { SetValue(IsEnableMapProperty, value); }
        }

        #endregion

        #region Dependency Properties
        /// <summary>
        /// IsShow is the only boolean registered with a false default.
        /// </summary>
        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register("IsShow", typeof(bool), typeof(FoupListControlPro4), new PropertyMetadata(false));
        /// <summary>
        /// Registered without metadata, so reading it before a host assigns it returns null.
        /// </summary>
        public static readonly DependencyProperty FoupListProperty =
           DependencyProperty.Register("FoupList", typeof(IEnumerable<FoupListItem>), typeof(FoupListControlPro4));
        /// <summary>
        /// The owner type in each Register call is FoupListControlPro4. This lets the same property
        /// names exist on the other list controls, while a duplicate name for this owner would
        /// throw when the type initializes.
        /// </summary>
        public static readonly DependencyProperty LoadPortCommandProperty =
            DependencyProperty.Register("LoadPortCommand", typeof(ICommand), typeof(FoupListControlPro4), new PropertyMetadata(null));

        public static readonly DependencyProperty MapCommandProperty =
            DependencyProperty.Register("MapCommand", typeof(ICommand), typeof(FoupListControlPro4), new PropertyMetadata(null));
        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register("WaferTransferCommand", typeof(ICommand), typeof(FoupListControlPro4), new PropertyMetadata(null));
        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register("WaferTransferOptionCommand", typeof(ICommand), typeof(FoupListControlPro4), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowMapProperty =
            DependencyProperty.Register("ShowMap", typeof(bool), typeof(FoupListControlPro4), new PropertyMetadata(true));

        /// <summary>
        /// Uses FrameworkPropertyMetadata with a default value only. No layout or inheritance
        /// options are set, so it acts the same as PropertyMetadata here.
        /// </summary>
        public static readonly DependencyProperty ShowControlProperty =
            DependencyProperty.Register("ShowControl", typeof(bool), typeof(FoupListControlPro4), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty ShowActionProperty =
            DependencyProperty.Register("ShowAction", typeof(bool), typeof(FoupListControlPro4), new PropertyMetadata(true));

        public static readonly DependencyProperty IsEnableMapProperty =
            DependencyProperty.Register("IsEnableMap", typeof(bool), typeof(FoupListControlPro4), new PropertyMetadata(true));
        #endregion

    }
}
