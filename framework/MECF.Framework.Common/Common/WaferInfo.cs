using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.Equipment;

namespace Torrozo.Core.Common
{
    public enum WaferStatus
    {
        Empty,
        Normal,
    }

    /// <summary>
    /// One slot of a station and the wafer in it. Every property notifies when it changes.
    /// </summary>
    public class WaferInfo : NotifiableItem
    {
        private string _waferID;
        private WaferStatus _status;
        private ModuleName _station;
        private int _slotID;
        private string _waferSize;
        private bool _isChecked;

        public string WaferID { get => _waferID; set { _waferID = value; InvokePropertyChanged(nameof(WaferID)); } }
        public WaferStatus Status { get => _status; set { _status = value; InvokePropertyChanged(nameof(Status)); } }
        public ModuleName Station { get => _station; set { _station = value; InvokePropertyChanged(nameof(Station)); } }
        public int SlotID { get => _slotID; set { _slotID = value; InvokePropertyChanged(nameof(SlotID)); } }
        public string WaferSize { get => _waferSize; set { _waferSize = value; InvokePropertyChanged(nameof(WaferSize)); } }

        /// <summary>
        /// The operator's selection of the slot on the screen.
        /// </summary>
        public bool IsChecked { get => _isChecked; set { _isChecked = value; InvokePropertyChanged(nameof(IsChecked)); } }

        /// <summary>
        /// Copies the other wafer's RT values into this one, so bindings that hold this object see
        /// them. IsChecked is the operator's selection and stays as it is.
        /// </summary>
        public void Update(WaferInfo other)
        {
            WaferID = other.WaferID;
            Status = other.Status;
            Station = other.Station;
            SlotID = other.SlotID;
            WaferSize = other.WaferSize;
        }
    }
}
