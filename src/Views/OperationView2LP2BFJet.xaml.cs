/*
 * Hosts an operation screen backed by an OperationViewModel2LP, which is handed to the efem
 * element's SubscribeKeys and set as the DataContext. The view model's timer follows visibility,
 * so it runs only while the control is shown.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.UI.View.Common;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views
{
    public partial class OperationView2LP2BFJet : UserControl, IBaseView
    {
        private OperationMultiLPViewModel operationViewModel;

        public OperationView2LP2BFJet()
        {
            InitializeComponent();

            operationViewModel = new OperationViewModel2LP();

            efem.SubscribeKeys(operationViewModel);


            DataContext = operationViewModel;
            IsVisibleChanged += OperationView_IsVisibleChanged;
        }

        /// <summary>
        /// Re-reads DataContext, so it relies on the view model set in the constructor still being
        /// assigned there.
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
