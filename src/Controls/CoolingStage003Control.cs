/*
 * Code-behind for a cooling-stage view that only loads its markup and adds no state or behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Controls
{
    /// <summary>
    /// Interaction logic for CoolingStage003Control.xaml
    /// </summary>
    public partial class CoolingStage003Control : UserControl
    {
        public CoolingStage003Control()
        {
            InitializeComponent();
        }
    }
}
