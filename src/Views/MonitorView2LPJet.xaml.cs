/*
 * Hosts a two-load-port monitor screen: the constructor creates an OperationViewModel2LP, hands it
 * to the efem element's SubscribeKeys, and makes it the DataContext; visibility changes then
 * switch the view model's timer on or off.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.UI.View.Common;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views
{
    public partial class MonitorView2LPJet : UserControl, IBaseView
    {
        private OperationMultiLPViewModel operationViewModel;

        public MonitorView2LPJet()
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
