using System.Windows;
using System.Windows.Controls;

// 냉각모듈 StatusControl.
namespace EfemUI.Controls
{
    /// <summary>
    /// CoolingStageControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CoolingStageControl : UserControl
    {
        public CoolingStageControl()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
