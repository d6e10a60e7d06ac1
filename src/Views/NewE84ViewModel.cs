/*
 * Keeps E84 and load-port status for six ports in an array of NewE84InfoData objects. The
 * constructor builds the array and subscribes one key per property and port, named like
 * "LP3.Busy". When an update batch arrives, InvokeBeforeUpdateProperty parses each key into a port
 * number and a property name, copies the value into the matching array entry, and then passes the
 * same batch to the base class. Wafer thickness lists are rebuilt later on the application
 * dispatcher rather than inline.
 */
using EfemUI.Controls;
using System.Collections.Generic;
using System;
using System.Windows;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.ViewModel;

namespace EfemUI.Views
{
    public class NewE84ViewModel : UIViewModelBase
    {
        /// <summary>
        /// Number of ports; it sizes the array and bounds the subscription loop, so incoming keys
        /// must name LP1 to LP6, since LP7 would index past the end of the array.
        /// </summary>
        int lpCount = 6;
        public NewE84ViewModel() : base("E84ViewModel")
        {
            // Every slot is filled before any subscription, so an update for any of the six ports
            // finds an object to write into.
            E84InfoDataLps = new NewE84InfoData[lpCount];
            for (int i = 0; i < lpCount; i++)
            {
                E84InfoDataLps[i] = new NewE84InfoData();
            }

            for (int i = 0; i < lpCount; i++)
            {
                // Keys use one-based port numbers: i = 0 subscribes "LP1.IsPresent", which the
                // update handler maps back to array index 0.
                Subscribe($"LP{i + 1}.IsPresent");
                Subscribe($"LP{i + 1}.IsPlaced");
                Subscribe($"LP{i + 1}.IsClamped");
                Subscribe($"LP{i + 1}.IsDocked");
                Subscribe($"LP{i + 1}.LoadportState");
                Subscribe($"LP{i + 1}.TransferState");
                Subscribe($"LP{i + 1}.AccessMode");
                Subscribe($"LP{i + 1}.CarrierIDStatus");
                Subscribe($"LP{i + 1}.SlotMapStatus");
                Subscribe($"LP{i + 1}.AccessStatus");
                Subscribe($"LP{i + 1}.CarrierId");
                Subscribe($"LP{i + 1}.SlotMap");
                Subscribe($"LP{i + 1}.Valid");
                Subscribe($"LP{i + 1}.TransferRequest");
                Subscribe($"LP{i + 1}.Busy");
                Subscribe($"LP{i + 1}.TransferComplete");
                Subscribe($"LP{i + 1}.CS0");
                Subscribe($"LP{i + 1}.CS1");
                Subscribe($"LP{i + 1}.CONT");
                Subscribe($"LP{i + 1}.LoadRequest");
                Subscribe($"LP{i + 1}.UnloadRequest");
                Subscribe($"LP{i + 1}.ReadyToTransfer");
                Subscribe($"LP{i + 1}.HandoffAvailable");
                Subscribe($"LP{i + 1}.ES");
                Subscribe($"LP{i + 1}.E84State");
                Subscribe($"LP{i + 1}.IndicatiorLoad");
                Subscribe($"LP{i + 1}.IndicatiorUnload");
                Subscribe($"LP{i + 1}.IndicatiorPresence");
                Subscribe($"LP{i + 1}.IndicatiorPlacement");
                Subscribe($"LP{i + 1}.IndicatiorAlarm");
                Subscribe($"LP{i + 1}.IndicatiorAccessAuto");
                Subscribe($"LP{i + 1}.IndicatiorAccessManual");
                Subscribe($"LP{i + 1}.IndicatiorOpAccess");
                Subscribe($"LP{i + 1}.IndicatiorStatus1");
                Subscribe($"LP{i + 1}.IndicatiorStatus2");
                Subscribe($"LP{i + 1}.SystemStatus");
                Subscribe($"LP{i + 1}.Mode");
                Subscribe($"LP{i + 1}.InitPosMovement");
                Subscribe($"LP{i + 1}.OperationStatus");
                Subscribe($"LP{i + 1}.ErrorCode");
                Subscribe($"LP{i + 1}.ContainerStatus");
                Subscribe($"LP{i + 1}.ClampPosition");
                Subscribe($"LP{i + 1}.LPDoorLatchPosition");
                Subscribe($"LP{i + 1}.VacuumStatus");
                Subscribe($"LP{i + 1}.LPDoorState");
                Subscribe($"LP{i + 1}.WaferProtrusion");
                Subscribe($"LP{i + 1}.ElevatorAxisPosition");
                Subscribe($"LP{i + 1}.DockPosition");
                Subscribe($"LP{i + 1}.MapperPostion");
                Subscribe($"LP{i + 1}.MappingStatus");
                Subscribe($"LP{i + 1}.IsFosbModeActual");
                Subscribe($"LP{i + 1}.CarrierId");
                Subscribe($"LP{i + 1}.WaferMapThickness");
            }
        }

        /// <summary>
        /// One entry per port, at index port number minus 1; the update handler writes into these
        /// objects in place rather than replacing them.
        /// </summary>
        public NewE84InfoData[] E84InfoDataLps { get; set; }

        /// <summary>
        /// Each key is handled on its own: it is normalised, split into port and property, and its
        /// value is cast to the type of the target property. A cast throws if the runtime type
        /// differs, for example a null unboxed to bool or a string where bool is expected.
        /// </summary>
        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
            foreach (var keys in data.Keys)
            {
                // key is the working copy used for parsing, while keys, the original, is still
                // used to read the value because data is keyed by the unstripped string.
                string key = keys;
                var lpIndex = 0;
                // A leading dot is dropped, so ".LP2.Busy" becomes "LP2.Busy". An empty key throws
                // here, since Substring(0, 1) needs at least one character.
                if (keys.Substring(0, 1) == ".")
                {
                    key = keys.Substring(1, keys.Length - 1);
                }
                // A key not starting with "LP" leaves lpIndex at 0; it can only get through
                // without throwing if its property name falls to the default branch, because any
                // named case would index E84InfoDataLps[-1].
                if (key.Substring(0, 2) == "LP")
                {
                    // Takes the text between "LP" and the first dot: "LP4.Mode" splits to "LP4",
                    // Substring(2) gives "4", so lpIndex is 4 and the entry written is index 3. A
                    // non-numeric port part makes int.Parse throw.
                    lpIndex = int.Parse(key.Split('.')[0].Substring(2));
                }
                // The second dot-separated part selects the property; a key with no dot throws
                // here, and any parts after the second are ignored. Names not listed fall to
                // default and only reach the base call.
                switch (key.Split('.')[1])
                {
                    case "IsPresent":
                        // Several keys map to differently named properties: IsPresent to
                        // PodPresent, IsClamped to PodLatched, TransferState to PortState, CONT to
                        // ContinuousTransfer and ES to EmergencyOk.
                        E84InfoDataLps[lpIndex - 1].PodPresent = (bool)data[keys];
                        break;
                    case "IsPlaced":
                        E84InfoDataLps[lpIndex - 1].PodPlaced = (bool)data[keys];
                        break;
                    case "IsClamped":
                        E84InfoDataLps[lpIndex - 1].PodLatched = (bool)data[keys];
                        break;
                    case "IsDocked":
                        E84InfoDataLps[lpIndex - 1].PodDocked = (bool)data[keys];
                        break;
                    case "LoadportState":
                        // Status fields such as this one are stored as strings exactly as
                        // received; no parsing or validation happens here.
                        E84InfoDataLps[lpIndex - 1].LoadPortState = (string)data[keys];
                        break;
                    case "TransferState":
                        E84InfoDataLps[lpIndex - 1].PortState = (string)data[keys];
                        break;
                    case "AccessMode":
                        E84InfoDataLps[lpIndex - 1].AccessMode = (string)data[keys];
                        break;
                    case "CarrierIDStatus":
                        E84InfoDataLps[lpIndex - 1].CarrierIDStatus = (string)data[keys];
                        break;
                    case "SlotMapStatus":
                        E84InfoDataLps[lpIndex - 1].SlotMapStatus = (string)data[keys];
                        break;
                    case "AccessStatus":
                        E84InfoDataLps[lpIndex - 1].AccessStatus = (string)data[keys];
                        break;
                    case "CarrierId":
                        E84InfoDataLps[lpIndex - 1].CarrierID = (string)data[keys];
                        break;
                    case "Valid":
                        E84InfoDataLps[lpIndex - 1].Valid = (bool)data[keys];
                        break;
                    case "SlotMap":
                        E84InfoDataLps[lpIndex - 1].SlotMap = (string)data[keys];
                        break;
                    case "TransferRequest":
                        E84InfoDataLps[lpIndex - 1].TransferRequest = (bool)data[keys];
                        break;
                    case "Busy":
                        E84InfoDataLps[lpIndex - 1].Busy = (bool)data[keys];
                        break;
                    case "TransferComplete":
                        E84InfoDataLps[lpIndex - 1].TransferComplete = (bool)data[keys];
                        break;
                    case "CS0":
                        E84InfoDataLps[lpIndex - 1].CS0 = (bool)data[keys];
                        break;
                    case "CS1":
                        E84InfoDataLps[lpIndex - 1].CS1 = (bool)data[keys];
                        break;
                    case "CONT":
                        E84InfoDataLps[lpIndex - 1].ContinuousTransfer = (bool)data[keys];
                        break;
                    case "LoadRequest":
                        E84InfoDataLps[lpIndex - 1].LoadRequest = (bool)data[keys];
                        break;
                    case "UnloadRequest":
                        E84InfoDataLps[lpIndex - 1].UnloadRequest = (bool)data[keys];
                        break;
                    case "ReadyToTransfer":
                        E84InfoDataLps[lpIndex - 1].ReadyToTransfer = (bool)data[keys];
                        break;
                    case "HandoffAvailable":
                        E84InfoDataLps[lpIndex - 1].HandoffAvailable = (bool)data[keys];
                        break;
                    case "ES":
                        E84InfoDataLps[lpIndex - 1].EmergencyOk = (bool)data[keys];
                        break;
                    case "E84State":
                        E84InfoDataLps[lpIndex - 1].E84State = (string)data[keys];
                        break;
                    case "IndicatiorLoad":
                        // Indicator values are cast directly to IndicatorState; a boxed value of
                        // another type, such as a string, throws InvalidCastException.
                        E84InfoDataLps[lpIndex - 1].IndicatiorLoad = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorUnload":
                        E84InfoDataLps[lpIndex - 1].IndicatiorUnload = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorPresence":
                        E84InfoDataLps[lpIndex - 1].IndicatiorPresence = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorPlacement":
                        E84InfoDataLps[lpIndex - 1].IndicatiorPlacement = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorAlarm":
                        E84InfoDataLps[lpIndex - 1].IndicatiorAlarm = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorAccessAuto":
                        E84InfoDataLps[lpIndex - 1].IndicatiorAccessAuto = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorAccessManual":
                        E84InfoDataLps[lpIndex - 1].IndicatiorAccessManual = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorOpAccess":
                        E84InfoDataLps[lpIndex - 1].IndicatiorOpAccess = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorStatus1":
                        E84InfoDataLps[lpIndex - 1].IndicatiorStatus1 = (IndicatorState)data[keys];
                        break;
                    case "IndicatiorStatus2":
                        E84InfoDataLps[lpIndex - 1].IndicatiorStatus2 = (IndicatorState)data[keys];
                        break;
                    case "SystemStatus":
                        E84InfoDataLps[lpIndex - 1].SystemStatus = (string)data[keys];
                        break;
                    case "Mode":
                        E84InfoDataLps[lpIndex - 1].Mode = (string)data[keys];
                        break;
                    case "InitPosMovement":
                        E84InfoDataLps[lpIndex - 1].InitPosMovement = (string)data[keys];
                        break;
                    case "OperationStatus":
                        E84InfoDataLps[lpIndex - 1].OperationStatus = (string)data[keys];
                        break;
                    case "ErrorCode":
                        E84InfoDataLps[lpIndex - 1].ErrorCode = (string)data[keys];
                        break;
                    case "ContainerStatus":
                        E84InfoDataLps[lpIndex - 1].ContainerStatus = (string)data[keys];
                        break;
                    case "ClampPosition":
                        E84InfoDataLps[lpIndex - 1].ClampPosition = (string)data[keys];
                        break;
                    case "LPDoorLatchPosition":
                        E84InfoDataLps[lpIndex - 1].LPDoorLatchPosition = (string)data[keys];
                        break;
                    case "VacuumStatus":
                        E84InfoDataLps[lpIndex - 1].VacuumStatus = (string)data[keys];
                        break;
                    case "LPDoorState":
                        E84InfoDataLps[lpIndex - 1].LPDoorState = (string)data[keys];
                        break;
                    case "WaferProtrusion":
                        E84InfoDataLps[lpIndex - 1].WaferProtrusion = (string)data[keys];
                        break;
                    case "ElevatorAxisPosition":
                        E84InfoDataLps[lpIndex - 1].ElevatorAxisPosition = (string)data[keys];
                        break;
                    case "DockPosition":
                        E84InfoDataLps[lpIndex - 1].DockPosition = (string)data[keys];
                        break;
                    case "MapperPostion":
                        E84InfoDataLps[lpIndex - 1].MapperPostion = (string)data[keys];
                        break;
                    case "MappingStatus":
                        E84InfoDataLps[lpIndex - 1].MappingStatus = (string)data[keys];
                        break;
                    case "IsFosbModeActual":
                        E84InfoDataLps[lpIndex - 1].IsFosbModeActual = (string)data[keys];
                        break;
                    case "WaferMapThickness":
                        // The slot list is rebuilt asynchronously through the application
                        // dispatcher, so it changes on the UI thread after this method and the
                        // base call have returned. keys and lpIndex are declared inside the loop,
                        // so each queued action keeps its own port and key.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The value is read when the action runs, not when it is queued; a
                            // null array leaves the existing list as it was.
                            int[] thicknessArray = (int[])data[keys];
                            if (thicknessArray != null)
                            {
                                // Clearing first makes the list length follow the latest array, so
                                // a shorter map drops slots left over from a longer one.
                                E84InfoDataLps[lpIndex - 1].AllSlotThickness.Clear();
                                for (int i = 0; i < thicknessArray.Length; i++)
                                {
                                    // Slot names are one-based: an array {700, 705} yields "Slot1
                                    // :" with 700 and "Slot2 :" with 705.
                                    E84InfoDataLps[lpIndex - 1].AllSlotThickness.Add(new SlotThickness() { SlotName = $"Slot{i + 1} :", Value = thicknessArray[i] });
                                }
                            }
                        }));
                        break;
                    default:
                        break;
                }
            }

            // The base class receives the full batch, including keys handled above, only after
            // every synchronous port update is done; the dispatched thickness lists may still be
            // pending.
            base.InvokeBeforeUpdateProperty(data);
        }
    }
}
