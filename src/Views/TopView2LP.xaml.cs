/*
 * Creates a TopViewModel2 as the DataContext and starts its timer on the Loaded event, which WPF
 * can raise again if the control is re-added to the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.UI.View.Common;
using Torrozo.Core.UI.View.Frame;
using Sorter.UI.ViewModel;

namespace EfemUI.Views
{
    public partial class TopView2LP : UserControl, ITopView, IBaseView
    {
        public TopView2LP()
        {
            InitializeComponent();

            DataContext = new TopViewModel2();

            Loaded += TopView_Loaded;
        }

        void TopView_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as TimerViewModelBase).Start();
        }

        public void SetTitle(string title)
        {
        }
    }
}
