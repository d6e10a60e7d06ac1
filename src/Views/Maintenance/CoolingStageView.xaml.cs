/*
 * Creates its own CoolingStageViewModel as data context and ties that model's timer to the view's
 * visibility.
 */
using System.Windows;
using Torrozo.Core.UI.MVVM;

namespace EfemUI.Views.Maintenance
{
    public partial class CoolingStageView
    {
        public CoolingStageView()
        {
            InitializeComponent();

            DataContext = new CoolingStageViewModel();
            IsVisibleChanged += LoadPortViewBase_IsVisibleChanged;
        }

        /// <summary>
        /// Turns the timer on when the view becomes visible and off when it is hidden; this assumes
        /// DataContext is still a CoolingStageViewModel.
        /// </summary>
        private void LoadPortViewBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as CoolingStageViewModel).EnableTimer(IsVisible);
        }
    }
}
