using MECF.Framework.Common.Equipment;

namespace Torrozo.Sorter.UI.Controls
{
    /// <summary>
    /// A wafer move the operator asked for, and the choices the transfer dialog offers for it.
    /// </summary>
    public class WaferTransferOption
    {
        public ModuleName FromStation { get; set; }
        public int FromSlot { get; set; }
        public ModuleName ToStation { get; set; }
        public int ToSlot { get; set; }
        public bool Align { get; set; }
        public bool ReadLaserMarker { get; set; }
        public bool ReadT7Code { get; set; }
        public WaferTransferSetting Setting { get; set; } = new WaferTransferSetting();
    }

    /// <summary>
    /// Which of the align, laser marker and T7 code choices the transfer dialog shows.
    /// </summary>
    public class WaferTransferSetting
    {
        public bool ShowAlign { get; set; }
        public bool ShowLaserMarker { get; set; }
        public bool ShowT7Code { get; set; }
    }
}
