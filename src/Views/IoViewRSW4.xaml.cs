/*
 * Gives each instance its own IoViewModelRSW as data context and ties that view model's timer to
 * the control's visibility.
 */
namespace EfemUI.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Torrozo.Core.UI.View.Common;

    using EfemUI.ViewModels;

    public partial class IoViewRSW4 : UserControl, IBaseView
    {
        public IoViewRSW4()
        {
            this.InitializeComponent();
            this.DataContext = new IoViewModelRSW();
            this.IsVisibleChanged += this.View_IsVisibleChanged;
        }

        /// <summary>
        /// Passes true when shown and false when hidden; does nothing once DataContext is no longer
        /// an IoViewModelRSW.
        /// </summary>
        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (this.DataContext as IoViewModelRSW)?.EnableTimer(this.IsVisible);
        }
    }
}
