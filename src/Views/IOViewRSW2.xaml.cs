/*
 * Builds a separate IoViewModelRSW for this control, as IoViewRSW1 and IoViewRSW3 do with their
 * own instances, and enables its timer only while visible.
 */
using Torrozo.Sorter.UI.ViewModel;
using Torrozo.Core.UI.View.Common;
using System.Windows;
using System.Windows.Controls;
using EfemUI.ViewModels;

namespace EfemUI.Views
{
    public partial class IoViewRSW2 : UserControl, IBaseView
    {
        public IoViewRSW2()
        {
            InitializeComponent();
            DataContext = new IoViewModelRSW();
            IsVisibleChanged += View_IsVisibleChanged;
        }

        /// <summary>
        /// Hiding the control passes false, so EnableTimer is called again to switch the timer back
        /// off.
        /// </summary>
        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as IoViewModelRSW)?.EnableTimer(IsVisible);
        }
    }
}
