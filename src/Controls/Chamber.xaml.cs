/*
 * A station picture that shows one wafer and takes part in dragging wafers between slots and
 * stations. Both a drop onto it and a drag started from its wafer go through WaferDrag. A drag
 * started here carries Dialog_Closing, so the transfer command runs only after the transfer dialog
 * closes with OK. Its dependency properties bring the wafer, station, commands, rotation and
 * enable state in from bindings.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.Common;
using MECF.Framework.Common.Equipment;
using EfemUI.Dialog;

namespace EfemUI.Controls
{
    public partial class Chamber : UserControl
    {
        public Chamber()
        {
            InitializeComponent();
            // Only the inner root takes this control as its DataContext, so the XAML can bind to
            // these properties. The control's own DataContext stays inherited, so bindings written
            // on a Chamber element still resolve against the outer view model.
            root.DataContext = this;
            // Without AllowDrop the Drop handler below is never raised.
            AllowDrop = true;
            // A slot dragged onto this station makes it the target, slot 1.
            Drop += (s, e) => WaferDrag.DropOnStation(this, Station, 1, e);
            // Pressing on the station's wafer and moving drags it, as from a slot.
            MouseMove += (s, e) =>
            {
                // A drag starts only when all of these hold: the left button is held, a wafer is
                // bound, its status is not Empty, and an option command is there to hand to the
                // drag. Otherwise moving the mouse does nothing.
                if (e.LeftButton == MouseButtonState.Pressed && Wafer != null && Wafer.Status != WaferStatus.Empty && WaferTransferOptionCommand != null)
                    WaferDrag.Start(this, Wafer, WaferTransferOptionCommand, Dialog_Closing);
            };
        }

        /// <summary>
        /// Runs the transfer when the operator closed the dialog with OK.
        /// </summary>
        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            // The sender is the dialog raising its Closing event. DialogResult is a nullable bool,
            // so null and false both skip the transfer.
            var dialog = (WaferTransferDialog)sender;
            if (dialog.DialogResult == true)
                WaferTransferCommand.Execute(dialog.Option);
        }
        #region IsEnableTextMenu

        /// <summary>
        /// 可用标志
        /// </summary>
        public static readonly DependencyProperty IsEnableTextMenuProperty =
        DependencyProperty.Register("IsEnableTextMenu", typeof(bool), typeof(Chamber),
               new PropertyMetadata(true));
        /// <summary>
        /// 可用标志
        /// </summary>
        public bool IsEnableTextMenu
        {
            get { return (bool)GetValue(IsEnableTextMenuProperty); }
            set { SetValue(IsEnableTextMenuProperty, value); }
        }

        #endregion
        /// <summary>
        /// Defaults to null, so no drag can start until a wafer is bound.
        /// </summary>
        public static readonly DependencyProperty WaferProperty =
            DependencyProperty.Register("Wafer", typeof(WaferInfo), typeof(Chamber), new PropertyMetadata(null));

        public WaferInfo Wafer
        {
            get { return (WaferInfo)GetValue(WaferProperty); }
            set { SetValue(WaferProperty, value); }
        }

        /// <summary>
        /// Defaults to ModuleName.System until bound; this is the station a drop passes to
        /// WaferDrag as the target.
        /// </summary>
        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(Chamber), new PropertyMetadata(ModuleName.System));

        public ModuleName Station
        {
            get { return (ModuleName)GetValue(StationProperty); }
            set { SetValue(StationProperty, value); }
        }

        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register("WaferTransferCommand", typeof(ICommand), typeof(Chamber), new PropertyMetadata(null));

        public ICommand WaferTransferCommand
        {
            get { return (ICommand)GetValue(WaferTransferCommandProperty); }
            set { SetValue(WaferTransferCommandProperty, value); }
        }

        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register("WaferTransferOptionCommand", typeof(ICommand), typeof(Chamber), new PropertyMetadata(null));

        public ICommand WaferTransferOptionCommand
        {
            get { return (ICommand)GetValue(WaferTransferOptionCommandProperty); }
            set { SetValue(WaferTransferOptionCommandProperty, value); }
        }



        public static readonly DependencyProperty RotateAngelProperty =
            DependencyProperty.Register("RotateAngel", typeof(int), typeof(Chamber), new PropertyMetadata(0));

        public int RotateAngel
        {
            get { return (int)GetValue(RotateAngelProperty); }
            set { SetValue(RotateAngelProperty, value); }
        }
        public static readonly DependencyProperty DisableProperty =
       DependencyProperty.Register("Disable", typeof(bool), typeof(Chamber), new PropertyMetadata(true));

        public bool Disable
        {
            get { return (bool)GetValue(DisableProperty); }
            set { SetValue(DisableProperty, value); }
        }
        /// <summary>
        /// Computed from Disable on each read. Because Disable defaults to true, Enable is false
        /// until Disable is set to false.
        /// </summary>
        public bool Enable
        {
            get => !Disable;
        }
    }
}
