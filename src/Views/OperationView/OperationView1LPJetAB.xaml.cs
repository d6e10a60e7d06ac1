/*
 * Hosts an operation screen backed by an OperationViewModelLPAB, which is handed to the efem
 * element's SubscribeKeys and set as the DataContext. The view model's timer follows visibility,
 * so it runs only while the control is shown.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.UI.View.Common;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views.OperationView
{
    public partial class OperationView1LPJetAB : UserControl, IBaseView
    {
        private OperationMultiLPViewModel operationViewModel;

        public OperationView1LPJetAB()
        {
            InitializeComponent();

            operationViewModel = new OperationViewModelLPAB();

            efem.SubscribeKeys(operationViewModel);


            DataContext = operationViewModel;
            IsVisibleChanged += OperationView_IsVisibleChanged;
        }

        /// <summary>
        /// Passes the new IsVisible value, so hiding the control turns the timer off and showing it
        /// turns the timer back on.
        /// </summary>
        private void OperationView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as OperationMultiLPViewModel).EnableTimer(IsVisible);
        }

        private void CreateWafer_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
