/*
 * Code-behind for a maintenance control that makes a new CoolingStage006ViewModel its DataContext
 * and turns its timer on or off with visibility.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Torrozo.Core.UI.MVVM;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views.Maintenance
{
    /// <summary>
    /// CoolingStage006View.xaml 的交互逻辑
    /// </summary>
    public partial class CoolingStage006View : UserControl
    {
        public CoolingStage006View()
        {
            InitializeComponent();
            DataContext = new CoolingStage006ViewModel();
            IsVisibleChanged += LoadPortViewBase_IsVisibleChanged;
        }

        /// <summary>
        /// When DataContext is not a TimerViewModelBase, the ?. call does nothing; otherwise the
        /// timer runs only while the control is visible.
        /// </summary>
        private void LoadPortViewBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as TimerViewModelBase)?.EnableTimer(IsVisible);
        }
    }
}
