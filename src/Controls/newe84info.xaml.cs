/*
 * A WPF user control that sends load port commands and shows E84 and load port configuration. Each
 * button command goes to a handler that builds an operation name and parameters from LoadPortName
 * and the command text, then forwards them through InvokeClient's DoOperation. The configuration
 * borders bind to a private view model that reads the values into two NewE84SCs objects with
 * PollConfig, writes a single value with System.SetConfig, and then reads everything back.
 * LoadPortName should be set before any command runs, because every operation name or parameter
 * array includes it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Core.Utilities;
using MECF.Framework.Common.DataCenter;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Sorter.UI.ViewModel;
using Torrozo.Sorter.UI.Controls;
using MECF.Framework.UI.Core.View.Common;

namespace EfemUI.Controls
{
    /// <summary>
    /// Interaction logic for NewE84Info.xaml
    /// </summary>
    public partial class NewE84Info : UserControl
    {
        /// <summary>
        /// Created once in the constructor and owned by this control. It is the DataContext of both
        /// configuration borders, and the visibility handler starts and stops its timer.
        /// </summary>
        private readonly NewE84InfoViewModel _e84InfoViewModel;

        public NewE84Info()
        {
            InitializeComponent();

            // Bindings under root reach this instance's commands, LoadPortName, E84Data and
            // LPCommandList. The two configuration borders below replace that context with the
            // view model, while Inputs and Outputs are set back to the control.
            this.root.DataContext = this;

            this._e84InfoViewModel = new NewE84InfoViewModel();
            this.ConfigBorder.DataContext = this._e84InfoViewModel;
            this.ConfigBorder1.DataContext = this._e84InfoViewModel;
            this.Inputs.DataContext = this;
            this.Outputs.DataContext = this;

            // Every command takes the string CommandParameter given in XAML and passes it to its
            // handler.
            E84Command = new DelegateCommand<string>(DoLoadPortCmd);
            FALoadPortCommand = new DelegateCommand<string>(DoFALoadPortCommand);
            DeviceOperationCommand = new DelegateCommand<string>(DoLoadPortOperationCmd);
            DeviceExecuteMoveCommand = new DelegateCommand<string>(DoDeviceExecuteMoveCmd);
            DeviceExecuteSetCommand = new DelegateCommand<string>(DoDeviceExecuteSetCmd);
            DeviceExecuteGetCommand = new DelegateCommand<string>(DoDeviceExecuteGetCmd);
            
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.E84Info_IsVisibleChanged);

            // The text inside each entry's parentheses is the code that the move, get and set
            // handlers extract. For example, "Dock(YDOOR)" yields "YDOOR". Each entry has exactly
            // one pair of parentheses.
            LPCommandList = new List<string>
            {
                "Lock(Clamp)",
                "Unlock(Unclamp)",
                "Clamp close(PODCL)",
                "Dock(YDOOR)",
                "Vacuum ON(VACON)",
                "Door clamp Open(DOROP)",
                "Door open(DORBK)",
                "Move to mapping start position(ZMPST)",
                "Move to mapping measurement position(MAPOP)",
                "Move to mapping end position(ZDRMP)",
                "Move to mapping wait position(MAPCL)",
                "Move to loading position(ZDRDW)",
                "Move to door openn/close position(ZDRUP)",
                "Door close(DORFW)",
                "Door clamp close(DORCL)",
                "Vacuum OFF(VACOF)",
                "Undock operation(YWAIT)",
                "Clamp open(PODOP)",
                "Load without map(CLOAD)",
                "Load with map(CLDMP)",
                "Load with door close(CLDDK)",
                "Door open and move to load(CLDOP)",
                "Door open and map(CLMPO)",
                "Clamp and dock(CLDYD)",
                "Unload without map(CULOD)",
                "Unload with map(CUDMP)",
                "Door up and close(CULDK)",
                "Map and door up and close(CUMDK)",
                "Door clamp close,Vac off undock and unclamp(CUDNC)",
                "Door clamp close,Vac off and undock(CUDCL)",
                "Door up,clost,clamp close,vac off and undock(CULFC)",
                "Mapping and unload with clamped(CUMFC)",
                "Door up,clost,clamp close,vac off(CULYD)",
                "Mapping(MAPDO)",
                "Re-Mapping(REMAP)"
            };
        }

        public ICommand E84Command { get; set; }

        public ICommand FALoadPortCommand { get; set; }

        public ICommand DeviceOperationCommand { get; set; }

        public ICommand DeviceExecuteMoveCommand { get; set; }

        public ICommand DeviceExecuteSetCommand { get; set; }

        public ICommand DeviceExecuteGetCommand { get; set; }

        /// <summary>
        /// Defaults to an empty string. In that case DoLoadPortCmd would send an operation name
        /// such as ".Load".
        /// </summary>
        public string LoadPortName
        {
            get { return (string)GetValue(LoadPortNameProperty); }
            set { SetValue(LoadPortNameProperty, value); }
        }

        /// <summary>
        /// Defaults to null and is set through binding by whoever hosts the control.
        /// </summary>
        public NewE84InfoData E84Data
        {
            get { return (NewE84InfoData)GetValue(E84DataProperty); }
            set { SetValue(E84DataProperty, value); }
        }

        /// <summary>
        /// A plain property without change notification, filled once in the constructor.
        /// </summary>
        public List<string> LPCommandList { get; set; }

        public static readonly DependencyProperty LoadPortNameProperty =
            DependencyProperty.Register("LoadPortName", typeof(string), typeof(NewE84Info), new PropertyMetadata(""));

        public static readonly DependencyProperty E84DataProperty =
            DependencyProperty.Register("E84Data", typeof(NewE84InfoData), typeof(NewE84Info), new PropertyMetadata(null));

        /// <summary>
        /// Joins the port and the command with a dot. For example, LoadPortName "LP1" and cmd
        /// "Load" give the operation "LP1.Load" with no parameters.
        /// </summary>
        private void DoLoadPortCmd(string cmd)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(string.Format("{0}.{1}", LoadPortName, cmd));
        }

        /// <summary>
        /// Parameter order here is command then port, the reverse of the default array in
        /// DoLoadPortOperationCmd.
        /// </summary>
        private void DoFALoadPortCommand(string cmd)
        {
            object[] param = { cmd, LoadPortName };
            Singleton<InvokeClient>.Instance.Service.DoOperation("FALoadPortCommand", param);
        }

        /// <summary>
        /// Only the two carrier ID commands are sent as "&lt;port&gt;.&lt;cmd&gt;" with their own
        /// parameters. Every other command goes to "DeviceOperation" as {LoadPortName, cmd}.
        /// </summary>
        private void DoLoadPortOperationCmd(string cmd)
        {
            object[] param = { LoadPortName, cmd };

            if (cmd == "ReadCarrierIDByIndex" || cmd == "WriteCarrierIDByIndex")
            {
                if (cmd == "ReadCarrierIDByIndex")
                {
                    // A blank index box is sent as "0".
                    param = new object[] { cboCarrierIDOption.Text == "" ? "0" : cboCarrierIDOption.Text };
                }
                if (cmd == "WriteCarrierIDByIndex")
                {
                    param = new object[] { cboCarrierIDOption.Text == "" ? "0" : cboCarrierIDOption.Text, txtWriteCarrierID.Text };
                }

                // The configuration value is read on every carrier ID command and compared by its
                // string form.
                var efemNumber = Singleton<QueryDataClient>.Instance.Service.GetConfig("System.EFEMNUM");
                if (efemNumber.ToString() == "002")
                {
                    if (cmd == "ReadCarrierIDByIndex")
                    {
                        cmd = "ReadCarrierID";
                        // Only applies when System.EFEMNUM is "002". There, a read becomes
                        // ReadCarrierID with a file name: a blank or "0" index selects
                        // "LCDFILE.TXT", and any other index, such as "1", selects "CARRIER.TXT".
                        // Writes keep their index and ID.
                        param = new object[] { (cboCarrierIDOption.Text == "" || cboCarrierIDOption.Text == "0") ? "LCDFILE.TXT" : "CARRIER.TXT" };
                    }

                }
                Singleton<InvokeClient>.Instance.Service.DoOperation(LoadPortName + "." + cmd, param);
            }
            else
            {
                Singleton<InvokeClient>.Instance.Service.DoOperation("DeviceOperation", param);
            }
        }
        private void DoDeviceExecuteMoveCmd(string commandText)
        {
            // The lookbehind and lookahead drop the brackets. Because .* is greedy, the match runs
            // from after the first "(" to the last ")", so "Lock(Clamp)" gives "Clamp". The (?i)
            // flag has no effect here because the pattern has no letters.
            Regex r = new Regex("(?i)(?<=\\()(.*)(?=\\))");
            var cmd = r.Match(commandText).Value;
            // Text without parentheses yields an empty match, so nothing is sent.
            if (string.IsNullOrEmpty(cmd)) return;
            // The code is prefixed with "Loadport". For example, "Dock(YDOOR)" sends
            // {LoadPortName, "LoadportYDOOR"} to DeviceOperation.
            object[] param = { LoadPortName, "Loadport" + cmd };
            Singleton<InvokeClient>.Instance.Service.DoOperation("DeviceOperation", param);
        }

        /// <summary>
        /// Extracts the code in the same way as the move handler, but sends {"Get", code} to
        /// "&lt;port&gt;.LoadportExecuteCommand".
        /// </summary>
        private void DoDeviceExecuteGetCmd(string commandText)
        {
            Regex r = new Regex("(?i)(?<=\\()(.*)(?=\\))");
            var cmd = r.Match(commandText).Value;
            if (string.IsNullOrEmpty(cmd)) return;
            object[] param = { "Get", cmd };
            Singleton<InvokeClient>.Instance.Service.DoOperation(LoadPortName + ".LoadportExecuteCommand", param);
        }


        /// <summary>
        /// Identical to the get handler except that the first parameter is "Set".
        /// </summary>
        private void DoDeviceExecuteSetCmd(string commandText)
        {
            Regex r = new Regex("(?i)(?<=\\()(.*)(?=\\))");
            var cmd = r.Match(commandText).Value;
            if (string.IsNullOrEmpty(cmd)) return;
            object[] param = { "Set", cmd };
            Singleton<InvokeClient>.Instance.Service.DoOperation(LoadPortName + ".LoadportExecuteCommand", param);
        }
        /// <summary>
        /// The control's own view model polls while the control is visible. The inherited
        /// DataContext is the page's view model, not this one.
        /// </summary>
        private void E84Info_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Passes false when the control is hidden, so the timer state follows every visibility
            // change.
            this._e84InfoViewModel.EnableTimer(IsVisible);
        }
    }

    /// <summary>
    /// View model for e84 config and feedback info.
    /// </summary>
    internal class NewE84InfoViewModel : UIViewModelBase
    {
        /// <summary>
        /// ConfigChanged is raised at the end of every UpdateConfig, with the view model as sender,
        /// before the property change notifications.
        /// </summary>
        public delegate void ConfigChangedHandle(object sender);
        public event ConfigChangedHandle ConfigChanged;
        private void ConfigChangedCmd(Object sender)
        {
            ConfigChanged?.Invoke(sender);
        }
        /// <summary>
        /// New e84 config view model.
        /// </summary>
        public NewE84InfoViewModel()
            : base("NewE84InfoViewModel")
        {
            // Expects an object[] holding the configuration key at index 0 and the new value at
            // index 1.
            SetConfigCommand = new DelegateCommand<object>(SetConfig);
            ConfigFeedback = new NewE84SCs();
            ConfigSetPoint = new NewE84SCs();
            // Both objects get the same key set, taken by reflection from NewE84SCs's public
            // properties, so feedback and set point cover the same entries.
            ConfigFeedback.UpdateKeys(typeof(NewE84SCs).GetProperties());
            ConfigSetPoint.UpdateKeys(typeof(NewE84SCs).GetProperties());
            // Reads the configuration once at construction, so values are shown before any timer
            // tick or set.
            UpdateConfig();
        }

        /// <summary>
        /// Command to set config
        /// </summary>
        [IgnorePropertyChange]
        public ICommand SetConfigCommand { get; }

        /// <summary>
        /// Gets or sets loadport sc feedback.
        /// </summary>
        [IgnorePropertyChange]
        public NewE84SCs ConfigFeedback { get; set; }

        /// <summary>
        /// Gets or sets loadport sc set point.
        /// </summary>
        [IgnorePropertyChange]
        public NewE84SCs ConfigSetPoint { get; set; }

        /// <summary>
        /// Gets or sets a flag of automatic mode.
        /// </summary>
        public bool AutomaticMode { get; set; }

        /// <summary>
        /// Gets or sets a flag of keep clamped state or not.
        /// </summary>
        public bool KeepClampedAfterRun { get; set; }

        /// <summary>
        /// Gets or sets a flag of keep dock state or not.
        /// </summary>
        public bool KeepDockAfterRun { get; set; }

        /// <summary>
        /// Gets or sets a flag of close door after map.
        /// </summary>
        public bool CloseDoorAfterMap { get; set; }

        /// <summary>
        /// Tied to the "E84State" data key through the Subscription attribute rather than to the
        /// configuration polls.
        /// </summary>
        [Subscription("E84State")]
        public string E84Status { get; set; }

        /// <summary>
        /// Sets config.
        /// </summary>
        /// <param name="param">Param.</param>
        private void SetConfig(object param)
        {
            // The cast and both ToString calls require param to be an object[] with at least two
            // non-null elements. Anything else throws before the operation is sent.
            object[] objArray = (object[])param;
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetConfig", objArray[0].ToString(), objArray[1].ToString());
            // Rereads both objects after the write so the bound fields show the value now in the
            // configuration.
            this.UpdateConfig();
        }

        /// <summary>
        /// Updates config.
        /// </summary>
        public void UpdateConfig()
        {
            // Feedback and set point are filled by two separate PollConfig calls using identical
            // key lists.
            this.ConfigFeedback.Update(Singleton<QueryDataClient>.Instance.Service.PollConfig(ConfigFeedback.GetKeys()));
            this.ConfigSetPoint.Update(Singleton<QueryDataClient>.Instance.Service.PollConfig(this.ConfigSetPoint.GetKeys()));
            ConfigChangedCmd(this);
            // Runs after ConfigChanged so that bindings refresh from the newly updated objects.
            InvokeAllPropertyChanged();
        }
    }

    /// <summary>
    /// Holds one property per configuration entry read by the view model. There are six Fa_E84
    /// integers and, for each of LP1 to LP4, a group of two flags and three integers.
    /// </summary>
    public class NewE84SCs : PageSCValue
    {
        public int Fa_E84_TP1 { get; set; }
        public int Fa_E84_TP2 { get; set; }
        public int Fa_E84_TP3 { get; set; }
        public int Fa_E84_TP4 { get; set; }
        public int Fa_E84_TP5 { get; set; }
        public int Fa_E84_TP6 { get; set; }

        /// <summary>
        /// Each load port group repeats the same five entries, so adding a port means adding all
        /// five properties with the matching prefix.
        /// </summary>
        public bool LoadPort_LP1_PLInService { get; set; }
        public bool LoadPort_LP1_EnableAutoCarrierIdRead { get; set; }
        public int LoadPort_LP1_DataReadSize { get; set; }
        public int LoadPort_LP1_StartPage { get; set; }
        public int LoadPort_LP1_DefaultPage { get; set; }

        public bool LoadPort_LP2_PLInService { get; set; }
        public bool LoadPort_LP2_EnableAutoCarrierIdRead { get; set; }
        public int LoadPort_LP2_DataReadSize { get; set; }
        public int LoadPort_LP2_StartPage { get; set; }
        public int LoadPort_LP2_DefaultPage { get; set; }

        public bool LoadPort_LP3_PLInService { get; set; }
        public bool LoadPort_LP3_EnableAutoCarrierIdRead { get; set; }
        public int LoadPort_LP3_DataReadSize { get; set; }
        public int LoadPort_LP3_StartPage { get; set; }
        public int LoadPort_LP3_DefaultPage { get; set; }

        public bool LoadPort_LP4_PLInService { get; set; }
        public bool LoadPort_LP4_EnableAutoCarrierIdRead { get; set; }
        public int LoadPort_LP4_DataReadSize { get; set; }
        public int LoadPort_LP4_StartPage { get; set; }
        public int LoadPort_LP4_DefaultPage { get; set; }

    }
}
