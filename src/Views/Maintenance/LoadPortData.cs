/*
 * Holds one load port's presence flags, wafer-protrusion flag, cassette state and wafer size for
 * binding. Its setters raise no notification on their own.
 */
using MECF.Framework.Common.CommonData;

namespace EfemUI.Views.Maintenance
{
    public class LoadPortData : NotifiableItem
    {
        public string DeviceName { get; set; }

        public bool IsNotPresent3 { get; set; }
        public bool IsNotPresent4 { get; set; }
        public bool IsNotPresent6 { get; set; }
        public bool IsNotProtrude { get; set; }
        public string CassetteState { get; set; }
        public string WaferSize { get; set; }
    }
}
