/*
 * Pairs the control with a new IoViewModelRSW and runs that model's timer only while the control
 * is visible.
 */
using Torrozo.Core.UI.View.Common;
using EfemUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views
{
    public partial class IoViewRSW1 : UserControl, IBaseView
    {
        public IoViewRSW1()
        {
            InitializeComponent();
            DataContext = new IoViewModelRSW();
            IsVisibleChanged += View_IsVisibleChanged;
        }

        /// <summary>
        /// Each visibility change, shown or hidden, forwards the new state; nothing happens if
        /// DataContext is not an IoViewModelRSW.
        /// </summary>
        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as IoViewModelRSW)?.EnableTimer(IsVisible);
        }
    }
}
