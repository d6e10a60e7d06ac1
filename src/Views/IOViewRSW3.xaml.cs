/*
 * Attaches its own IoViewModelRSW instance and keys that model's timer to visibility, in the same
 * way as the other two RSW views.
 */
using Torrozo.Sorter.UI.ViewModel;
using Torrozo.Core.UI.View.Common;
using System.Windows;
using System.Windows.Controls;
using EfemUI.ViewModels;

namespace EfemUI.Views
{
    public partial class IoViewRSW3 : UserControl, IBaseView
    {
        public IoViewRSW3()
        {
            InitializeComponent();
            DataContext = new IoViewModelRSW();
            // Subscribed only after DataContext is assigned, since the handler reads DataContext
            // on every visibility change.
            IsVisibleChanged += View_IsVisibleChanged;
        }

        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as IoViewModelRSW)?.EnableTimer(IsVisible);
        }
    }
}
