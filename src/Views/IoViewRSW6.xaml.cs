/*
 * Each instance builds its own IoViewModelRSW for binding and enables its timer only through
 * visibility changes.
 */
namespace EfemUI.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Torrozo.Core.UI.View.Common;

    using EfemUI.ViewModels;

    public partial class IoViewRSW6 : UserControl, IBaseView
    {
        public IoViewRSW6()
        {
            this.InitializeComponent();
            this.DataContext = new IoViewModelRSW();
            this.IsVisibleChanged += this.View_IsVisibleChanged;
        }

        /// <summary>
        /// Forwards IsVisible on every change; a DataContext of any other type makes this a no-op.
        /// </summary>
        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (this.DataContext as IoViewModelRSW)?.EnableTimer(this.IsVisible);
        }
    }
}
