/*
 * Sets a LoadPortViewModel as data context and switches that model's timer on and off as the view
 * is shown and hidden.
 */
using Torrozo.Core.UI.MVVM;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views.Maintenance
{
    /// <summary>
    /// LoadPortView.xaml 的交互逻辑
    /// </summary>
    public partial class LoadPortView
    {
        public LoadPortView()
        {
            InitializeComponent();

            // The view model is created after InitializeComponent, so bindings declared in the
            // markup resolve against it once it is assigned.
            DataContext = new LoadPortViewModel();
            IsVisibleChanged += LoadPortViewBase_IsVisibleChanged;
        }

        /// <summary>
        /// Passes the current visibility, so hiding the page stops the timer and showing it starts
        /// the timer again.
        /// </summary>
        private void LoadPortViewBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as LoadPortViewModel).EnableTimer(this.IsVisible);
        }
    }
}
