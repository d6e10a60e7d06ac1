/*
 * Gives the control its own IoViewModelOnly1Card and switches that model's timer with visibility:
 * shown enables it, hidden disables it.
 */
using Torrozo.Sorter.UI.ViewModel;
using Torrozo.Core.UI.View.Common;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views
{
    public partial class IoViewOnly1Card : UserControl, IBaseView
    {
        public IoViewOnly1Card()
        {
            InitializeComponent();
            // Set after InitializeComponent and before the handler is attached, so the first
            // visibility change already finds this model.
            DataContext = new IoViewModelOnly1Card();
            IsVisibleChanged += View_IsVisibleChanged;
        }

        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as IoViewModelOnly1Card).EnableTimer(IsVisible);
        }
    }
}
