/*
 * Backs the sorter's top status bar. It turns subscribed system, load-port, robot, aligner and
 * cooling-buffer states into display text and background colour names, keeps a rolling log of
 * events, and raises dialogs and taskbar balloons for other events. The constructor wires three
 * commands, records the assembly version, then attaches Instance_OnEvent to the shared EventClient
 * and starts it, so events can arrive as soon as the object exists. Event handlers and
 * InvokeBeforeUpdateProperty run their UI work through the WPF dispatcher because they change
 * bound collections and controls. Resets reach the runtime as named operations through the shared
 * InvokeClient, and log-off sets a flag that drops all later events.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.UI.Control;
using Torrozo.Core.UI.Dialog;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Core.WCF;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.ViewModel;
using MECF.Framework.Common.OperationCenter;
using MECF.Framework.UI.Core.Accounts;
using MECF.Framework.UI.Core.Applications;
using Torrozo.Core.Common.DeviceData;
using System.Collections.Generic;
using Torrozo.Core.RT.Event;
using Hardcodet.Wpf.TaskbarNotification;
using System.Collections.ObjectModel;

namespace Sorter.UI.ViewModel
{
    public class TopViewModel2 : UIViewModelBase
    {
        public bool _clearEventLogEnable = false;
        /// <summary>
        /// Read only by TopViewBackground, which shows Goldenrod while this is true and Transparent
        /// otherwise.
        /// </summary>
        private bool _simulatorMode = false;
        //Balloon notification
        private MessageControl _balloonControl;
        /// <summary>
        /// Stays null until the first UI-message event, when ShowNotifyIcon creates it; DoLogoff
        /// disposes it through a null-conditional call, so log-off before any balloon is harmless.
        /// </summary>
        private TaskbarIcon _notifyIcon;
        /// <summary>
        /// Set only by DoLogoff and never cleared in this class; once true, Instance_OnEvent
        /// returns at once for every event.
        /// </summary>
        private bool _logoff = false;

        public TopViewModel2() : base("TopViewModel2")
        {
            SwitchOffBuzzerCommand = new DelegateCommand<object>(OnSwitchOffBuzzer);
            ResetCommand = new DelegateCommand<object>(DoReset);
            LogoffCommand = new DelegateCommand<object>(DoLogoff);
            // The version of the assembly running this code, formatted by Version.ToString, for
            // example 1.2.0.0.
            SoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            InvokePropertyChanged("SoftwareVersion");

            // Only LogEvent adds to this list; DoReset and the clear-log trigger in
            // InvokeBeforeUpdateProperty empty it.
            EventLogList = new ObservableCollection<EventItem>();

            //balloon notification
            _balloonControl = new MessageControl();
            // The handler is attached before Start, so no event raised after starting is missed;
            // after log-off the _logoff flag is what keeps it from acting.
            Singleton<EventClient>.Instance.OnEvent += Instance_OnEvent;
            Singleton<EventClient>.Instance.Start();
        }

        /// <summary>
        /// Chooses by event type: log events go to the rolling list, message-box events to a dialog
        /// chosen by level, and UI messages to a taskbar balloon. Balloon and toast types, and any
        /// unlisted type, do nothing. Each branch that touches the UI goes through the dispatcher
        /// itself.
        /// </summary>
        private void Instance_OnEvent(EventItem item)
        {
            if (_logoff) return;
            switch (item.Type)
            {
                case EventType.LogEvent:
                    LogEvent(item);
                    break;
                case EventType.PopMessageBox:
                    PopDialog(item);
                    break;
                case EventType.PopBalloon:
                    break;
                case EventType.PopToast:
                    break;
                case EventType.PopUIMessage:
                    PopUIMessage(item);
                    break;
            }
        }

        public string SoftwareVersion { get; set; }

        private void DoLogoff(object obj)
        {
         // The flag is set first so that events arriving while the icon is disposed and the
         // account logs off are dropped rather than shown.
         _logoff = true;
            // The view closes with log-off, so its poll stops with it and its taskbar icon goes.
            EnableTimer(false);
            _notifyIcon?.Dispose();

            //logout
            Singleton<UiApplication>.Instance.Logoff();
        }

        /// <summary>
        /// Asks the runtime for a system reset, empties the local event log, then resets both load
        /// ports in order. The same sequence runs in InvokeBeforeUpdateProperty when the clear-log
        /// flag triggers. Bound to ResetCommand, so WPF runs it on the UI thread and it can clear
        /// the bound list without the dispatcher.
        /// </summary>
        private void DoReset(object obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.Reset");
            EventLogList.Clear();
            Singleton<InvokeClient>.Instance.Service.DoOperation("LP1.LPReset");
            Singleton<InvokeClient>.Instance.Service.DoOperation("LP2.LPReset");
        }

        /// <summary>
        /// Sends alarm, device and route-manager resets in that order, using OperationName
        /// constants rather than the string names that DoReset uses; the event log is left
        /// untouched.
        /// </summary>
        public void Reset()
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(OperationName.ResetAlarm);
            Singleton<InvokeClient>.Instance.Service.DoOperation(OperationName.ResetDevice);
            Singleton<InvokeClient>.Instance.Service.DoOperation(OperationName.ResetRouteManager);
        }

        [Subscription("RTStatus", "System")]
        public int RoutManagerState { set; get; }
        /// <summary>
        /// Casts the subscribed integer to RtState and shows the member name; a value with no
        /// matching member shows as the number itself, for example 99 shows "99".
        /// </summary>
        public string SystemStatus { get { return ((RtState)RoutManagerState).ToString(); } }
        public string SystemStatusBackground
        {
            get
            {
                // The front aborted and both error states show red, the other backside states
                // green, and any unlisted state shows Goldenrod.
                switch (RoutManagerState)
                {
                    //BackSide
                    case (int)RtState.BACKSIDEHOMING:
                    case (int)RtState.BACKSIDEINIT:
                    case (int)RtState.BACKSIDERUNNING:
                    case (int)RtState.BACKSIDEWAITING:
                        return "LawnGreen";

                    //Unknown
                    case (int)RtState.UNKNOWN:
                        return "Yellow";

                    //Front
                    case (int)RtState.FRONTABORTED:
                    case (int)RtState.FRONTERROR:
                    case (int)RtState.BACKSIDEERROR:
                        return "Red";

                    case (int)RtState.FRONTHOMING:
                        return "LawnGreen";

                    //Idle
                    case (int)RtState.IDLE:
                        return "Transparent";

                    case (int)RtState.FRONTINIT:
                    case (int)RtState.FRONTPAUSED:
                    case (int)RtState.FRONTRUNNING:
                    case (int)RtState.FRONTTERMINATING:
                    case (int)RtState.FRONTWAITING:
                        return "LawnGreen";

                    default:
                        return "Goldenrod";
                }
            }
        }

        [Subscription("Status", "LP1")]
        public string LoadPort1Status { set; get; }
        public string LoadPort1StatusBackground
        {
            get { return GetUnitStatusBackground(LoadPort1Status); }
        }

        [Subscription("Status", "LP2")]
        public string LoadPort2Status { set; get; }
        public string LoadPort2StatusBackground
        {
            get { return GetUnitStatusBackground(LoadPort2Status); }
        }

        /// <summary>
        /// LP1 and LP2 read the Status key, while LP3 and LP4 read LoadportState; all four get
        /// their colour from GetUnitStatusBackground.
        /// </summary>
        [Subscription("LoadportState", "LP3")]
        public string LoadPort3Status { set; get; }
        public string LoadPort3StatusBackground
        {
            get { return GetUnitStatusBackground(LoadPort3Status); }
        }

        [Subscription("LoadportState", "LP4")]
        public string LoadPort4Status { set; get; }
        public string LoadPort4StatusBackground
        {
            get { return GetUnitStatusBackground(LoadPort4Status); }
        }

        [Subscription("Robot.State")]
        public string RobotStatus { set; get; }
        public string RobotStatusBackground
        {
            get { return GetUnitStatusBackground(RobotStatus); }
        }

        [Subscription("System.SignalTower.DeviceData")]
        public AITSignalTowerData SignalTower { set; get; }

        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { set; get; }

        public string OnlineStatus
        {
            get { return IsOnlineMode ? "Online" : "Offline"; }
        }

        [Subscription("System.ServerStatus")]
        public string ServerStatus { set; get; }

        [Subscription("System.ClearEventLogEnable")]
        public bool ClearEventLogEnable { set; get; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.Status")]
        public string CoolingBuffer1Status { set; get; }
        /// <summary>
        /// Display text that replaces the exact, case-sensitive value "Disable" with an empty
        /// string. CoolingBuffer1Background still uses the raw value, and since "disable" is not a
        /// listed state, it shows Yellow. The same pattern repeats for the second buffer and both
        /// aligners.
        /// </summary>
        public string _CoolingBuffer1Status => CoolingBuffer1Status == "Disable" ? "" : CoolingBuffer1Status;
        public string CoolingBuffer1Background
        {
            get { return GetUnitStatusBackground(CoolingBuffer1Status); }
        }

        [Subscription("CoolingBuffer2.CoolingBuffer2.Status")]
        public string CoolingBuffer2Status { set; get; }
        public string _CoolingBuffer2Status => CoolingBuffer2Status == "Disable" ? "" : CoolingBuffer2Status;
        public string CoolingBuffer2Background
        {
            get { return GetUnitStatusBackground(CoolingBuffer2Status); }
        }

        [Subscription("Aligner1.Aligner1.Status")]
        public string Aligner1Status { set; get; }
        public string _Aligner1Status => Aligner1Status == "Disable" ? "" : Aligner1Status;
        public string Aligner1Background
        {
            get { return GetUnitStatusBackground(Aligner1Status); }
        }

        [Subscription("Aligner2.Aligner2.Status")]
        public string Aligner2Status { set; get; }
        public string _Aligner2Status => Aligner2Status == "Disable" ? "" : Aligner2Status;
        public string Aligner2Background
        {
            get { return GetUnitStatusBackground(Aligner2Status); }
        }

        public string ServerStatusBackground
        {
            get { return GetServerStatusBackground(ServerStatus); }
        }

        /// <summary>
        /// Ignores its argument and returns Transparent for every server status.
        /// </summary>
        public string GetServerStatusBackground(string status)
        {
            return "Transparent";
        }

        /// <summary>
        /// Compares after trimming and lower-casing, so " Busy " becomes "busy" and maps to
        /// LawnGreen. Null skips that step and falls to the default, so null, "unknown" and any
        /// text other than idle or busy all give Yellow.
        /// </summary>
        public string GetUnitStatusBackground(string status)
        {
            if (status != null) status = status.Trim().ToLower();
            switch (status)
            {
                case "unknown":
                    return "Yellow";

                case "idle":
                    return "Transparent";

                case "busy":
                    return "LawnGreen";

                default:
                    return "Yellow";
            }
        }

        public string TopBackground
        {
            // Exact, case-sensitive match on "Connected"; null or any other text, such as
            // "connected", gives Yellow.
            get { return ServerStatus == "Connected" ? "ForestGreen" : "Yellow"; }
        }

        public string OnlineStatusBackground
        {
            get { return IsOnlineMode ? "Transparent" : "Yellow"; }
        }

        public string TopViewBackground
        {
            get { return _simulatorMode ? "Goldenrod" : "Transparent"; }
        }

        public string User
        {
            // Empty while no user is logged on; CurrentUser is read twice, once for the null test
            // and once for the value.
            get { return Singleton<AccountClient>.Instance.CurrentUser == null ? "" : Singleton<AccountClient>.Instance.CurrentUser.AccountId; }
        }

        public string Role
        {
            get { return Singleton<AccountClient>.Instance.CurrentUser == null ? "" : Singleton<AccountClient>.Instance.CurrentUser.Role; }
        }

        [Subscription("LP1.IsEnable")]
        public bool LP1Enable { set; get; }

        [Subscription("LP2.IsEnable")]
        public bool LP2Enable { set; get; }

        [Subscription("Aligner1.IsEnable")]
        public bool Aligner1Enable { set; get; }

        [Subscription("Aligner2.IsEnable")]
        public bool Aligner2Enable { set; get; }

        [Subscription("Buffer1.IsEnable")]
        public bool Buffer1Enable { set; get; }

        [Subscription("Buffer2.IsEnable")]
        public bool Buffer2Enable { set; get; }

        [Subscription("PMA.IsEnable")]
        public bool PMAEnable { set; get; }

        [Subscription("PMB.IsEnable")]
        public bool PMBEnable { set; get; }

        [Subscription("CoolingBuffer1.IsEnable")]
        public bool CoolingBuffer1Enable { set; get; }

        [Subscription("CoolingBuffer2.IsEnable")]
        public bool CoolingBuffer2Enable { set; get; }

        public ICommand SwitchOffBuzzerCommand { get; set; }
        public ICommand ResetCommand { set; get; }

        public ICommand LogoffCommand { set; get; }

        /// <summary>
        /// The inverse of IsEnableOffline, so exactly one of the two is true at any time: this one
        /// while offline, the other while online.
        /// </summary>
        public bool IsEnableOnline
        {
            get { return !IsOnlineMode; }
        }

        public bool IsEnableOffline
        {
            get { return IsOnlineMode; }
        }

        public ObservableCollection<EventItem> EventLogList { set; get; }

        /// <summary>
        /// Kept as a field so its state carries from one property update to the next.
        /// ClearEventLogEnable is fed to CLK on each update, and the reset block runs only when Q
        /// reads true.
        /// </summary>
        public R_TRIG _trig = new R_TRIG();
        /// <summary>
        /// Reads the ClearEventLogEnable property, not the incoming data dictionary.
        /// Dispatcher.Invoke is synchronous, so the list clear and the operation calls finish on
        /// the UI thread before this method returns.
        /// </summary>
        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                _trig.CLK = ClearEventLogEnable;
                if (_trig.Q)
                {
                    Singleton<InvokeClient>.Instance.Service.DoOperation("System.Reset");
                    EventLogList.Clear();
                    Singleton<InvokeClient>.Instance.Service.DoOperation("LP1.LPReset");
                    Singleton<InvokeClient>.Instance.Service.DoOperation("LP2.LPReset");
                    
                    Singleton<InvokeClient>.Instance.Service.DoOperation("System.ClearEventLogEnable");
                }
            });
        }

        //Notification
        private void PopUIMessage(EventItem item)
        {
                // Every UI message is shown as Info whatever its event level, in a balloon that
                // ShowNotifyIcon times out after 2000 milliseconds.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _balloonControl.SetMessage(MessageType.Info, item.Description);
                    ShowNotifyIcon(2000);
                });
        }

        private void LogEvent(EventItem item)
        {
            if (item.Type != EventType.LogEvent) return;
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Trims while the list holds more than 100 items, oldest first, and then adds the
                // new item, so the list peaks at 101. For example, at 101 items one is removed to
                // reach 100, and the new item makes 101 again.
                while (EventLogList.Count > 100)
                {
                    EventLogList.RemoveAt(0);
                }
                EventLogList.Add(item);
            });
        }

        private void ShowNotifyIcon(int time)
        {
            // One taskbar icon shows every balloon: showing one closes the one before, which frees
            // the shared _balloonControl for the next.
            if (_notifyIcon == null) _notifyIcon = new TaskbarIcon();
            _notifyIcon.ShowCustomBalloon(_balloonControl, PopupAnimation.Slide, time);
        }

        private void PopDialog(EventItem item)
        {
                // The event's Description and Explaination go to the message box. Levels other
                // than Error, Info and Warning show nothing, and Invoke makes the calling thread
                // wait until the UI thread has run the block.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    switch (item.Level)
                    {
                        case EventLevel.Error:
                            MessageBoxEx.ShowError(item.Description, item.Explaination);
                            break;

                        case EventLevel.Info:
                            MessageBoxEx.ShowInfo(item.Description, item.Explaination);
                            break;

                        case EventLevel.Warning:
                            MessageBoxEx.ShowWarning(item.Description, item.Explaination);
                            break;
                    }
                });
        }

        private void OnSwitchOffBuzzer(object param)
        {
            // Switches off both buzzers in turn, one operation each, with no parameter from the
            // command.
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SignalTower.SwitchOffBuzzer1");
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SignalTower.SwitchOffBuzzer2");
        }
    }
}
