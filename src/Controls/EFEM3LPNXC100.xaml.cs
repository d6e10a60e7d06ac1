/*
 * Shows an EFEM view whose XAML binds to this control through root's DataContext. It keeps four
 * load lock wafer slots as plain properties and fixes which wafer transfer options appear.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Torrozo.Core.Common;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.Controls;
using MECF.Framework.Common.CommonData;

namespace EfemUI.Controls
{
    /// <summary>
    /// EFEM3LPNXC100.xaml 的交互逻辑
    /// </summary>
    public partial class EFEM3LPNXC100 : EFEMBase
    {
        public EFEM3LPNXC100()
        {
            InitializeComponent();

            root.DataContext = this;
        }

        public WaferInfo Loadlock1Wafer { get; set; }

        public WaferInfo Loadlock2Wafer { get; set; }

        public WaferInfo Loadlock3Wafer { get; set; }

        public WaferInfo Loadlock4Wafer { get; set; }

        /// <summary>
        /// Overwrites the incoming settings every time: align is shown, and laser marker and T7
        /// code are hidden.
        /// </summary>
        protected override void DoWaferTransferOption(WaferTransferOption option)
        {
            option.Setting.ShowAlign = true;
            option.Setting.ShowLaserMarker = false;
            option.Setting.ShowT7Code = false;
        }
    }
}
