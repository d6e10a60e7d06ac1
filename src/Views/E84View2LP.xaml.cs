/*
 * Hosts the two-port E84 page with its own NewE84ViewModel as data context, running that model's
 * timer only while the control is visible.
 */
using Torrozo.Core.UI.Control;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Views
{
    /// <summary>
    /// E84View2LP.xaml 的交互逻辑
    /// </summary>
    public partial class E84View2LP : UserControl
    {
        public NewE84ViewModel _e84ViewModel;
        public E84View2LP()
        {
            InitializeComponent();
            _e84ViewModel = new NewE84ViewModel();
            this.DataContext = _e84ViewModel;
            this.IsVisibleChanged += E84View_IsVisibleChanged;
        }

        /// <summary>
        /// Passes the new visibility on each change, so hiding the page stops the timer and showing
        /// it starts it again.
        /// </summary>
        private void E84View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (this.DataContext as NewE84ViewModel)?.EnableTimer(this.IsVisible);
        }
    }
}
