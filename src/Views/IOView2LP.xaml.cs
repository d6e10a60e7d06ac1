/*
 * Creates its own IoViewModel2LP and ties that model's timer to the control's visibility, enabling
 * it when shown and disabling it when hidden.
 */
using Torrozo.Sorter.UI.ViewModel;
using Torrozo.Core.UI.View.Common;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views
{
    public partial class IoView2LP : UserControl, IBaseView
    {
        public IoView2LP()
        {
            InitializeComponent();
            DataContext = new IoViewModel2LP();
            // Attached after DataContext is set, so the handler always finds the view model.
            IsVisibleChanged += View_IsVisibleChanged;
        }

        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as IoViewModel2LP).EnableTimer(IsVisible);
        }
    }
}
