/*
 * Holds one carrier's display state. Every setter stores the value and then raises a change notice
 * by the property's name, even when the new value equals the old one, so bound views refresh on
 * each assignment.
 */
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.Equipment;
using Torrozo.Core.Common;
using Torrozo.Sorter.Common;

namespace Torrozo.Sorter.UI.Controls
{
    /// <summary>
    /// One carrier of an operation screen: a load port or a buffer and its slots.
    /// </summary>
    public class FoupListItem : NotifiableItem
    {
        private string _deviceName;
        private string _carrierName;
        private ModuleName _station;
        private LoadPortCarrierMode _carrierMode;
        private FoupType _foupType;
        /// <summary>
        /// Holds 25 until something assigns the carrier's real slot count.
        /// </summary>
        private int _slotCount = 25;
        private WaferInfo[] _waferInfos;
        private bool _isShow = true;

        public string DeviceName { get => _deviceName; set { _deviceName = value; InvokePropertyChanged(nameof(DeviceName)); } }
        public string CarrierName { get => _carrierName; set { _carrierName = value; InvokePropertyChanged(nameof(CarrierName)); } }
        public ModuleName Station { get => _station; set { _station = value; InvokePropertyChanged(nameof(Station)); } }
        public LoadPortCarrierMode CarrierMode { get => _carrierMode; set { _carrierMode = value; InvokePropertyChanged(nameof(CarrierMode)); } }
        public FoupType FoupType { get => _foupType; set { _foupType = value; InvokePropertyChanged(nameof(FoupType)); } }
        public int SlotCount { get => _slotCount; set { _slotCount = value; InvokePropertyChanged(nameof(SlotCount)); } }
        /// <summary>
        /// Only replacing the whole array raises the notice. Changing an element inside the array
        /// does not, so the array must be reassigned for views bound to WaferInfos to see the
        /// change.
        /// </summary>
        public WaferInfo[] WaferInfos { get => _waferInfos; set { _waferInfos = value; InvokePropertyChanged(nameof(WaferInfos)); } }
        /// <summary>
        /// Starts true, so a new item is shown.
        /// </summary>
        public bool IsShow { get => _isShow; set { _isShow = value; InvokePropertyChanged(nameof(IsShow)); } }
    }
}
