/*
 * Creates a RobotViewModel2 as the data context and calls EnableTimer with the control's new
 * visibility each time the visibility changes.
 */
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.UI.View.Common;
using Torrozo.Sorter.UI.ViewModel.Maintenance;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views.Maintenance
{
    /// <summary>
    /// RobotView.xaml 的交互逻辑
    /// </summary>
    public partial class RobotView : UserControl, IBaseView
    {
        /// <summary>
        /// Declared as RobotViewModel but holds the RobotViewModel2 instance created in the
        /// constructor.
        /// </summary>
        private RobotViewModel robotViewModel;
        public RobotView()
        {
            InitializeComponent();
            robotViewModel = new RobotViewModel2();
            this.DataContext = robotViewModel;

            this.IsVisibleChanged += Robot_IsVisibleChanged;
        }

        private void Robot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Passes the current IsVisible value.
            robotViewModel.EnableTimer(IsVisible);
        }
    }
}
