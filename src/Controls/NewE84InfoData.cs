using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using MECF.Framework.Common.CommonData;
using Torrozo.Sorter.Common;

namespace EfemUI.Controls
{
    /// <summary>
    /// One slot's wafer thickness from the load port's map.
    /// </summary>
    public class SlotThickness
    {
        public string SlotName { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// The E84 hand-off signals and the state of one load port, as NewE84ViewModel polls them.
    /// Every property notifies when it is set.
    /// </summary>
    public class NewE84InfoData : NotifiableItem
    {
        private bool _podPresent;
        public bool PodPresent { get => _podPresent; set => Set(ref _podPresent, value); }

        private bool _podPlaced;
        public bool PodPlaced { get => _podPlaced; set => Set(ref _podPlaced, value); }

        private bool _podLatched;
        public bool PodLatched { get => _podLatched; set => Set(ref _podLatched, value); }

        private bool _podDocked;
        public bool PodDocked { get => _podDocked; set => Set(ref _podDocked, value); }

        private string _loadPortState;
        public string LoadPortState { get => _loadPortState; set => Set(ref _loadPortState, value); }

        private string _portState;
        public string PortState { get => _portState; set => Set(ref _portState, value); }

        private string _accessMode;
        public string AccessMode { get => _accessMode; set => Set(ref _accessMode, value); }

        private string _carrierIDStatus;
        public string CarrierIDStatus { get => _carrierIDStatus; set => Set(ref _carrierIDStatus, value); }

        private string _slotMapStatus;
        public string SlotMapStatus { get => _slotMapStatus; set => Set(ref _slotMapStatus, value); }

        private string _accessStatus;
        public string AccessStatus { get => _accessStatus; set => Set(ref _accessStatus, value); }

        private string _carrierID;
        public string CarrierID { get => _carrierID; set => Set(ref _carrierID, value); }

        private bool _valid;
        public bool Valid { get => _valid; set => Set(ref _valid, value); }

        private string _slotMap;
        public string SlotMap { get => _slotMap; set => Set(ref _slotMap, value); }

        private bool _transferRequest;
        public bool TransferRequest { get => _transferRequest; set => Set(ref _transferRequest, value); }

        private bool _busy;
        public bool Busy { get => _busy; set => Set(ref _busy, value); }

        private bool _transferComplete;
        public bool TransferComplete { get => _transferComplete; set => Set(ref _transferComplete, value); }

        private bool _cS0;
        public bool CS0 { get => _cS0; set => Set(ref _cS0, value); }

        private bool _cS1;
        public bool CS1 { get => _cS1; set => Set(ref _cS1, value); }

        private bool _continuousTransfer;
        public bool ContinuousTransfer { get => _continuousTransfer; set => Set(ref _continuousTransfer, value); }

        private bool _loadRequest;
        public bool LoadRequest { get => _loadRequest; set => Set(ref _loadRequest, value); }

        private bool _unloadRequest;
        public bool UnloadRequest { get => _unloadRequest; set => Set(ref _unloadRequest, value); }

        private bool _readyToTransfer;
        public bool ReadyToTransfer { get => _readyToTransfer; set => Set(ref _readyToTransfer, value); }

        private bool _handoffAvailable;
        public bool HandoffAvailable { get => _handoffAvailable; set => Set(ref _handoffAvailable, value); }

        private bool _emergencyOk;
        public bool EmergencyOk { get => _emergencyOk; set => Set(ref _emergencyOk, value); }

        private string _e84State;
        public string E84State { get => _e84State; set => Set(ref _e84State, value); }

        private IndicatorState _indicatiorLoad;
        public IndicatorState IndicatiorLoad { get => _indicatiorLoad; set => Set(ref _indicatiorLoad, value); }

        private IndicatorState _indicatiorUnload;
        public IndicatorState IndicatiorUnload { get => _indicatiorUnload; set => Set(ref _indicatiorUnload, value); }

        private IndicatorState _indicatiorPresence;
        public IndicatorState IndicatiorPresence { get => _indicatiorPresence; set => Set(ref _indicatiorPresence, value); }

        private IndicatorState _indicatiorPlacement;
        public IndicatorState IndicatiorPlacement { get => _indicatiorPlacement; set => Set(ref _indicatiorPlacement, value); }

        private IndicatorState _indicatiorAlarm;
        public IndicatorState IndicatiorAlarm { get => _indicatiorAlarm; set => Set(ref _indicatiorAlarm, value); }

        private IndicatorState _indicatiorAccessAuto;
        public IndicatorState IndicatiorAccessAuto { get => _indicatiorAccessAuto; set => Set(ref _indicatiorAccessAuto, value); }

        private IndicatorState _indicatiorAccessManual;
        public IndicatorState IndicatiorAccessManual { get => _indicatiorAccessManual; set => Set(ref _indicatiorAccessManual, value); }

        private IndicatorState _indicatiorOpAccess;
        public IndicatorState IndicatiorOpAccess { get => _indicatiorOpAccess; set => Set(ref _indicatiorOpAccess, value); }

        private IndicatorState _indicatiorStatus1;
        public IndicatorState IndicatiorStatus1 { get => _indicatiorStatus1; set => Set(ref _indicatiorStatus1, value); }

        private IndicatorState _indicatiorStatus2;
        public IndicatorState IndicatiorStatus2 { get => _indicatiorStatus2; set => Set(ref _indicatiorStatus2, value); }

        private string _systemStatus;
        public string SystemStatus { get => _systemStatus; set => Set(ref _systemStatus, value); }

        private string _mode;
        public string Mode { get => _mode; set => Set(ref _mode, value); }

        private string _initPosMovement;
        public string InitPosMovement { get => _initPosMovement; set => Set(ref _initPosMovement, value); }

        private string _operationStatus;
        public string OperationStatus { get => _operationStatus; set => Set(ref _operationStatus, value); }

        private string _errorCode;
        public string ErrorCode { get => _errorCode; set => Set(ref _errorCode, value); }

        private string _containerStatus;
        public string ContainerStatus { get => _containerStatus; set => Set(ref _containerStatus, value); }

        private string _clampPosition;
        public string ClampPosition { get => _clampPosition; set => Set(ref _clampPosition, value); }

        private string _lPDoorLatchPosition;
        public string LPDoorLatchPosition { get => _lPDoorLatchPosition; set => Set(ref _lPDoorLatchPosition, value); }

        private string _vacuumStatus;
        public string VacuumStatus { get => _vacuumStatus; set => Set(ref _vacuumStatus, value); }

        private string _lPDoorState;
        public string LPDoorState { get => _lPDoorState; set => Set(ref _lPDoorState, value); }

        private string _waferProtrusion;
        public string WaferProtrusion { get => _waferProtrusion; set => Set(ref _waferProtrusion, value); }

        private string _elevatorAxisPosition;
        public string ElevatorAxisPosition { get => _elevatorAxisPosition; set => Set(ref _elevatorAxisPosition, value); }

        private string _dockPosition;
        public string DockPosition { get => _dockPosition; set => Set(ref _dockPosition, value); }

        private string _mapperPostion;
        public string MapperPostion { get => _mapperPostion; set => Set(ref _mapperPostion, value); }

        private string _mappingStatus;
        public string MappingStatus { get => _mappingStatus; set => Set(ref _mappingStatus, value); }

        private string _isFosbModeActual;
        public string IsFosbModeActual { get => _isFosbModeActual; set => Set(ref _isFosbModeActual, value); }

        public ObservableCollection<SlotThickness> AllSlotThickness { get; } = new ObservableCollection<SlotThickness>();

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            InvokePropertyChanged(propertyName);
        }
    }
}
