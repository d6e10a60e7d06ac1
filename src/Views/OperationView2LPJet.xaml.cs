/*
 * Hosts an operation screen backed by an OperationViewModel2LP, which is registered through the
 * efem element's SubscribeKeys and set as the DataContext; its timer runs only while the control
 * is visible.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.UI.View.Common;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views
{
    public partial class OperationView2LPJet : UserControl, IBaseView
    {
        private OperationMultiLPViewModel operationViewModel;

        public OperationView2LPJet()
        {
            InitializeComponent();

            operationViewModel = new OperationViewModel2LP();

            efem.SubscribeKeys(operationViewModel);

            DataContext = operationViewModel;
            IsVisibleChanged += OperationView_IsVisibleChanged;
        }

        /// <summary>
        /// Passes the new IsVisible value, so hiding the control turns the timer off.
        /// </summary>
        private void OperationView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as OperationMultiLPViewModel).EnableTimer(IsVisible);
        }

        private void CreateWafer_Click(object sender, RoutedEventArgs e) { }
    }
}
