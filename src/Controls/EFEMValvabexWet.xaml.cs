/*
 * Draws an EFEM layout with four load-lock wafer properties, and when a wafer transfer option is
 * prepared for it, turns the align choice on and the laser marker and T7 code choices off in that
 * option's settings.
 */
using Torrozo.Core.Common;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.Controls;

namespace EfemUI.Controls
{
    /// <summary>
    /// EFEMValvabexWet.xaml 的交互逻辑
    /// </summary>
    public partial class EFEMValvabexWet : EFEMBase
    {
        public WaferInfo Loadlock1Wafer { get; set; }
        public WaferInfo Loadlock2Wafer { get; set; }
        public WaferInfo Loadlock3Wafer { get; set; }
        public WaferInfo Loadlock4Wafer { get; set; }

        public EFEMValvabexWet()
        {
            InitializeComponent();
            root.DataContext = this;
        }

        protected override void DoWaferTransferOption(WaferTransferOption option)
        {
            option.Setting.ShowAlign = true;
            option.Setting.ShowLaserMarker = false;
            option.Setting.ShowT7Code = false;
        }
    }
}
