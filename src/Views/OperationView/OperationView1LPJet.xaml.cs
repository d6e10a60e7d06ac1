/*
 * Code-behind for an operation view. It creates an OperationViewModelLP, registers it with the
 * efem element, makes it the DataContext, and turns its timer on or off as visibility changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;
using Torrozo.Core.UI.View.Common;
using Torrozo.Core.UI.MVVM;
using Torrozo.Sorter.UI.ViewModel;
using System.Windows.Interop;

namespace EfemUI.Views.OperationView
{
    /// <summary>
    /// OperationView1LPJet.xaml 的交互逻辑
    /// </summary>
    public partial class OperationView1LPJet : UserControl, IBaseView
    {

        OperationMultiLPViewModel operationViewModel;
        public OperationView1LPJet()
        {
            InitializeComponent();
            operationViewModel = new OperationViewModelLP();

            // efem is a named element from the XAML and is assigned during InitializeComponent, so
            // this call must come after that call.
            this.efem.SubscribeKeys(operationViewModel);
            this.DataContext = operationViewModel;
            this.IsVisibleChanged += OperationView_IsVisibleChanged;          
        }

        /// <summary>
        /// The as-cast result is used without a null check, so DataContext must still be an
        /// OperationMultiLPViewModel whenever visibility changes.
        /// </summary>
        private void OperationView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (this.DataContext as OperationMultiLPViewModel).EnableTimer(this.IsVisible);
        }

        private void CreateWafer_Click(object sender, RoutedEventArgs e)
        {

        }

        
    }
}
