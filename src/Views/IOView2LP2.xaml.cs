/*
 * Creates a fresh IoViewModel2LP, the same view model type IoView2LP uses, and enables its timer
 * only while this control is visible.
 */
using Torrozo.Sorter.UI.ViewModel;
using Torrozo.Core.UI.View.Common;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views
{
    public partial class IoView2LP2 : UserControl, IBaseView
    {
        public IoView2LP2()
        {
            InitializeComponent();
            DataContext = new IoViewModel2LP();
            IsVisibleChanged += View_IsVisibleChanged;
        }

        /// <summary>
        /// The null-conditional call is skipped if DataContext no longer holds an IoViewModel2LP.
        /// </summary>
        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as IoViewModel2LP)?.EnableTimer(IsVisible);
        }
    }
}
