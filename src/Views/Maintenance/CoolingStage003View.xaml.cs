/*
 * Code-behind for a maintenance control that makes a new CoolingStage003ViewModel its DataContext
 * and turns that model's timer on or off as the control's visibility changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Torrozo.Core.UI.MVVM;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views.Maintenance
{
    /// <summary>
    /// CoolingStage003View.xaml 的交互逻辑
    /// </summary>
    public partial class CoolingStage003View : UserControl
    {
        public CoolingStage003View()
        {
            InitializeComponent();
            DataContext = new CoolingStage003ViewModel();
            IsVisibleChanged += LoadPortViewBase_IsVisibleChanged;
        }

        /// <summary>
        /// If DataContext is not a TimerViewModelBase, the ?. call does nothing; otherwise the
        /// timer runs only while the control is visible.
        /// </summary>
        private void LoadPortViewBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as TimerViewModelBase)?.EnableTimer(IsVisible);
        }
    }
}
