/*
 * Shows a two-load-port system configuration screen with a SystemConfigViewModel2LP as its
 * DataContext. Each time the control becomes visible the config is refreshed first and the timer
 * is then enabled; hiding the control only disables the timer.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.UI.View.Common;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views
{
    public partial class SystemConfigView2LP : UserControl, IBaseView
    {
        public SystemConfigView2LP()
        {
            InitializeComponent();

            DataContext = new SystemConfigViewModel2LP();
            IsVisibleChanged += ProcessConfigView_IsVisibleChanged;
        }

        /// <summary>
        /// The second cast expects the view model to be a TimerViewModelBase.
        /// </summary>
        void ProcessConfigView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
                (DataContext as SystemConfigViewModel2LP).UpdateConfig();

            (DataContext as TimerViewModelBase).EnableTimer(IsVisible);
        }
    }
}
