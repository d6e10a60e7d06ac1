/*
 * Backs an operation screen for a sorter with one load port and a row of buffer stations. Most
 * commands forward a fixed or view-supplied operation name to
 * Singleton<InvokeClient>.Instance.Service.DoOperation and keep no result. Properties marked with
 * Subscription carry data keys; the Buffer, Buffer1 and Buffer2 wafer-list setters feed
 * UpdateBufferWafers, which reorders the slots and writes them into BufferList. UpdateWafers does
 * the same for the load port in FoupList. BufferList must exist before any buffer property is read
 * or set, and InitFoupList creates it through InitBufferList. Visibility, margin and show flags
 * are recomputed from the subscribed switches on every read.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrozo.Core.Common;
using Torrozo.Core.Util;
using Torrozo.Core.UI.MVVM;
using System.Collections.Generic;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Sorter.Common;
using Torrozo.Core.Utilities;
using MECF.Framework.Common.Equipment;
using EfemUI.Views.CarrierList;

namespace Torrozo.Sorter.UI.ViewModel
{
    class OperationViewModelLPAB: OperationMultiLPViewModel
    {
        /// <summary>
        /// Station names by position, matching the index used by UpdateBufferWafers and the
        /// LlbWaferInfo/ValidSlotsNum properties (0 = Buffer, 1 = Buffer1, 2 = Buffer2);
        /// InitBufferList indexes this array directly, so it can build at most three items.
        /// </summary>
        protected readonly MECF.Framework.Common.Equipment.ModuleName[] bufferSet = new MECF.Framework.Common.Equipment.ModuleName[]
            {ModuleName.Buffer, ModuleName.Buffer1, ModuleName.Buffer2};

        public OperationViewModelLPAB()
            : base(1)
        {
            // BeforeTransfer runs with the transfer option and switches off its align, laser
            // marker and T7 code choices.
            WaferTransferOptionCommand = new DelegateCommand<WaferTransferOption>(BeforeTransfer);

            // Each of these handlers passes the command parameter string unchanged to a "System.*"
            // operation whose name matches the command, e.g. SetWaferSize6 sends
            // "System.SetWaferSize6".
            SetWaferSize3 = new DelegateCommand<string>(PerformSetWaferSize3);
            SetWaferSize4 = new DelegateCommand<string>(PerformSetWaferSize4);
            SetWaferSize6 = new DelegateCommand<string>(PerformSetWaferSize6);
            SetWaferSize8 = new DelegateCommand<string>(PerformSetWaferSize8);
            SetWaferThick = new DelegateCommand<string>(PerformSetWaferThick);
            SetWaferThin = new DelegateCommand<string>(PerformSetWaferThin);
            SetLPSlot13 = new DelegateCommand<string>(PerformSetSlot13);
            SetLPSlot25 = new DelegateCommand<string>(PerformSetSlot25);

            // StartCycle sends the cycle request only when the parameter's text is "Cycle".
            StartCycleCommand = new DelegateCommand<object>(StartCycle);
            SetFFUCommand = new DelegateCommand<string>(SetFFUSpeed);

            // Map, Load and Unload share one body; the operation name and its target both come
            // from the CommandItem attached to the sending element, so the view decides what is
            // run.
            MapCommand = new DelegateCommand<DependencyObject>(DoMap);
            LoadCommand = new DelegateCommand<DependencyObject>(DoLoad);
            UnloadCommand = new DelegateCommand<DependencyObject>(DoUnload);
            SetTransCarrierTypeCommand = new DelegateCommand<string>(SetTransCarrierType);
        }

        protected void DoMap(DependencyObject sender)
        {
            // The CommandItem is read from the element passed as the command parameter; its
            // CommandName and Target are sent as given.
            CommandItem item = CommandHelper.GetCommandItem(sender);
            Singleton<InvokeClient>.Instance.Service.DoOperation(item.CommandName, item.Target);
        }

        protected void DoLoad(DependencyObject sender)
        {
            CommandItem item = CommandHelper.GetCommandItem(sender);
            Singleton<InvokeClient>.Instance.Service.DoOperation(item.CommandName, item.Target);
        }

        protected void DoUnload(DependencyObject sender)
        {
            CommandItem item = CommandHelper.GetCommandItem(sender);
            Singleton<InvokeClient>.Instance.Service.DoOperation(item.CommandName, item.Target);
        }

        /// <summary>
        /// loadPortId is the port name from the view. Only LP1, LP2 and LP3 are known; any other
        /// name, or a port whose carrier list has not arrived yet, leaves the list null and shows a
        /// message box instead of opening the dialog.
        /// </summary>
        private void SetTransCarrierType(string loadPortId)
        {
            System.Tuple<int, string>[] carrierTypes = null;
            switch (loadPortId)
            {
                case "LP1":
                    carrierTypes = this.LP1ValidCarrierTypeList;
                    break;
                case "LP2":
                    carrierTypes = this.LP2ValidCarrierTypeList;
                    break;
                case "LP3":
                    carrierTypes = this.LP3ValidCarrierTypeList;
                    break;
                default:
                    break;
            }

            if (carrierTypes == null)
            {
                MessageBox.Show($"{loadPortId}ValidCarrierTypeList is null", "Value Null");
                return;
            }

            var selDialog = new SelectCarrierTypeDialog(carrierTypes);
            // The carrier-type index is sent only when the dialog closes with a true result; for
            // "LP2" the operation name becomes "LP2.SetInfoPadIndex" with the dialog's SelectIndex
            // as its argument.
            if (selDialog.ShowDialog().Value)
                Singleton<InvokeClient>.Instance.Service.DoOperation(loadPortId + ".SetInfoPadIndex", selDialog.SelectIndex);
        }

        private void SetFFUSpeed(string obj)
        {
            // The speed is sent as the raw string from the command parameter, with no parsing or
            // range check here.
            Singleton<InvokeClient>.Instance.Service.DoOperation("FFU.SetSpeed", obj);
        }

        private void PerformSetSlot13(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetSlot13", obj);
        }

        private void PerformSetSlot25(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetSlot25", obj);
        }

        private void PerformSetWaferSize8(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize8", obj);
        }

        private void PerformSetWaferSize6(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize6", obj);
        }

        private void PerformSetWaferSize4(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize4", obj);
        }

        private void PerformSetWaferSize3(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize3", obj);
        }

        private void PerformSetWaferThick(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferThick", obj);
        }

        private void PerformSetWaferThin(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferThin", obj);
        }

        private void StartCycle(object obj)
        {
            // Both the start and end combo-box selections are required; if either is unset the
            // command does nothing and sends no request.
            if (this.CycleFrom == null || this.CycleTo == null)
                return;
            // Targets are added in a fixed order: Aligner1, Aligner2, LL1, LL2, Buffer, Buffer1,
            // Buffer2, CoolingBuffer1, CoolingBuffer2; with only Aligner1 and Buffer1 checked the
            // array is ["Aligner1", "Buffer1"], and with none checked an empty array is sent.
            List<string> target = new List<string>();
            if (this.Aligner1IsChecked)
                target.Add("Aligner1");
            if (this.Aligner2IsChecked)
                target.Add("Aligner2");
            if (this.Ll1IsChecked)
                target.Add("LL1");
            if (this.Ll2IsChecked)
                target.Add("LL2");
            if (this.BufferIsChecked)
                target.Add("Buffer");
            if (this.Buffer1IsChecked)
                target.Add("Buffer1");
            if (this.Buffer2IsChecked)
                target.Add("Buffer2");
            if (this.CoolingBuffer1IsChecked)
                target.Add("CoolingBuffer1");
            if (this.CoolingBuffer2IsChecked)
                target.Add("CoolingBuffer2");
            // Content of both ComboBoxItems is cast to string, so those items must hold string
            // content.
            if (obj.ToString() == "Cycle")
                Singleton<InvokeClient>.Instance.Service.DoOperation("System.StartCycle", (string) this.CycleFrom.Content, (string) this.CycleTo.Content, target.ToArray());
        }

        public ICommand WaferTransferOptionCommand { get; set; }

        public ICommand StartCycleCommand { get; set; }

        public ICommand SetWaferSize3 { get; set; }

        public ICommand SetWaferSize4 { get; set; }

        public ICommand SetWaferSize6 { get; set; }

        public ICommand SetWaferSize8 { get; set; }

        public ICommand SetWaferThick { get; set; }

        public ICommand SetWaferThin { get; set; }

        public ICommand SetLPSlot13 { get; set; }

        public ICommand SetLPSlot25 { get; set; }

        public ICommand SetFFUCommand { get; set; }

        public ICommand SetTransCarrierTypeCommand { get; set; }

        public ICommand MapCommand { get; set; }

        public ICommand LoadCommand { get; set; }

        public ICommand UnloadCommand { get; set; }
        public ICommand ReadLPIDCommand { get; set; }

        /// <summary>
        /// Filled by InitBufferList; position i holds the station bufferSet[i], and the buffer
        /// properties below reach items only by that position.
        /// </summary>
        public ObservableCollection<FoupListItem> BufferList { get; set; }

        /// <summary>
        /// Page controls are enabled exactly when the system is not in online mode.
        /// </summary>
        public bool EnablePageControl
        {
            get
            {
                return !IsOnlineMode;
            }
        }


        [Subscription("System.Robot.CurrentReadSpeedData")]
        public int CurrentReadSpeedData { get; set; }

        // FFU
        [Subscription("FFU.FFU1Speed")]
        public int FFU1Speed { get; set; }

        // System
        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }

        [Subscription("LP1.WaferSizeInfo")]
        public string WaferSize1 { get; set; }

        [Subscription("LP2.WaferSizeInfo")]
        public string WaferSize2 { get; set; }

        [Subscription("Aligner1.Aligner1.WaferSizeByWafer")]
        public string WaferSizeAligner1 { get; set; }

        [Subscription("Aligner2.Aligner2.WaferSizeByWafer")]
        public string WaferSizeAligner2 { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.WaferSizeByWafer")]
        public string WaferSizeCoolingBuffer1 { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.WaferSizeByWafer")]
        public string WaferSizeCoolingBuffer2 { get; set; }

        [Subscription("Buffer1.WaferSizeByWafer")]
        public string WaferSizeBuffer1 { get; set; }

        [Subscription("Buffer2.WaferSizeByWafer")]
        public string WaferSizeBuffer2 { get; set; }

        [Subscription("LL1.WaferSize")]
        public string WaferSizeLL1 { get; set; }

        [Subscription("LL2.WaferSize")]
        public string WaferSizeLL2 { get; set; }

        [Subscription("Robot.Blade1WaferSize")]
        public string WaferSizeRobot1 { get; set; }

        [Subscription("Robot.Blade2WaferSize")]
        public string WaferSizeRobot2 { get; set; }

        [Subscription("Robot.WaferSize")]
        public string WaferSizeRobot { get; set; }

        [Subscription("LP1.WaferThickness")]
        public string LP1WaferThickness { get; set; }

        [Subscription("LP2.WaferThickness")]
        public string LP2WaferThickness { get; set; }

        [Subscription("Cooling1.WaferThickness")]
        public string Cooling1WaferThickness { get; set; }

        [Subscription("Cooling2.WaferThickness")]
        public string Cooling2WaferThickness { get; set; }

        [Subscription("LL1.WaferThickness")]
        public string PMAWaferThickness { get; set; }

        [Subscription("LL2.WaferThickness")]
        public string PMBWaferThickness { get; set; }

        [Subscription("Buffer1.WaferThickness")]
        public string Buffer1WaferThickness { get; set; }

        [Subscription("Buffer2.WaferThickness")]
        public string Buffer2WaferThickness { get; set; }

        [Subscription("Aligner1.WaferThickness")]
        public string Aligner1WaferThickness { get; set; }

        [Subscription("Aligner2.WaferThickness")]
        public string Aligner2WaferThickness { get; set; }

        [Subscription("Upper.WaferThickness")]
        public string UpperWaferThickness { get; set; }

        [Subscription("Lower.WaferThickness")]
        public string LowerWaferThickness { get; set; }

        [Subscription("LP1.ValidSlotsNumber")]
        public int LP1ValidSlotsNumber { get; set; }

        [Subscription("LP2.ValidSlotsNumber")]
        public int LP2ValidSlotsNumber { get; set; }

        [Subscription("System.IsEnableBufferMap")]
        public bool IsBufferMapEnable { get; set; }

        [Subscription("System.IsEnableIdentifyThickness")]
        public bool IsEnableIdentifyThickness { get; set; }

        [Subscription("System.IsEnableMultiWaferSize")]
        public bool IsEnableMultiWaferSize { get; set; }

        [Subscription("System.IsEnableMultiWaferSizeShow")]
        public bool IsEnableMultiWaferSizeShow { get; set; }

        [Subscription("System.IsSlotShowOpposite")]
        public bool IsSlotShowOpposite { get; set; }

        /// <summary>
        /// SlotShow1 and SlotShow2 are always opposite, so exactly one of the two slot layouts is
        /// visible; Hidden keeps the hidden layout's space in the WPF layout.
        /// </summary>
        public Visibility SlotShow2
        {
            get { return IsSlotShowOpposite ? Visibility.Hidden : Visibility.Visible; }
        }

        public Visibility SlotShow1
        {
            get { return IsSlotShowOpposite ? Visibility.Visible : Visibility.Hidden; }
        }

        public Visibility EnableIdentifyThickness
        {
            get
            {
                return IsEnableIdentifyThickness ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shown only when multi-size support is enabled and its display switch is also on; either
        /// flag off hides it.
        /// </summary>
        public Visibility EnableMultiWaferSize
        {
            get
            {
                return IsEnableMultiWaferSize && IsEnableMultiWaferSizeShow ? Visibility.Visible : Visibility.Hidden;
            }
        }

        [Subscription("ModuleWaferList", "CoolingBuffer1")]
        public WaferInfo[] CoolingBuffer1Wafers { get; set; }

        /// <summary>
        /// Exposes slot 0 of the subscribed list, or null before any list has arrived.
        /// </summary>
        public WaferInfo CoolingBuffer1Wafer
        {
            get { return CoolingBuffer1Wafers != null ? CoolingBuffer1Wafers[0] : null; }
        }

        [Subscription("ModuleWaferList", "CoolingBuffer2")]
        public WaferInfo[] CoolingBuffer2Wafers { get; set; }

        public WaferInfo CoolingBuffer2Wafer
        {
            get { return CoolingBuffer2Wafers != null ? CoolingBuffer2Wafers[0] : null; }
        }

        [Subscription("ModuleWaferList", "Aligner1")]
        public WaferInfo[] Aligner1Wafers { get; set; }

        public WaferInfo Aligner1Wafer
        {
            get { return Aligner1Wafers != null ? Aligner1Wafers[0] : null; }
        }

        [Subscription("ModuleWaferList", "Aligner2")]
        public WaferInfo[] Aligner2Wafers { get; set; }

        public WaferInfo Aligner2Wafer
        {
            get { return Aligner2Wafers != null ? Aligner2Wafers[0] : null; }
        }

        /// <summary>
        /// The getter returns the array held in BufferList, which after UpdateBufferWafers is the
        /// reordered, converted copy and not the value last assigned; with an empty BufferList it
        /// returns null.
        /// </summary>
        [Subscription("ModuleWaferList", "Buffer")]
        public WaferInfo[] LlbWaferInfo
        {
            get { return BufferList.Count >= 1 ? BufferList[0].WaferInfos : null; }
            set
            {
                UpdateBufferWafers(value, 0);
            }
        }

        [Subscription("ModuleWaferList", "Buffer1")]
        public WaferInfo[] LlbWaferInfo1
        {
            get { return BufferList.Count >= 2 ? BufferList[1].WaferInfos : null; }
            set { UpdateBufferWafers(value, 1); }
        }

        [Subscription("ModuleWaferList", "Buffer2")]
        public WaferInfo[] LlbWaferInfo2
        {
            get { return BufferList.Count >= 3 ? BufferList[2].WaferInfos : null; }
            set { UpdateBufferWafers(value, 2); }
        }

        /// <summary>
        /// Slot counts are stored on the BufferList item, not in the view model; when the list is
        /// too short, writes are dropped and reads return 0, so with the single item built by
        /// InitFoupList the Buffer1 and Buffer2 counts always read 0.
        /// </summary>
        [Subscription("ValidSlotsNumber", "Buffer")]
        public int ValidSlotsNum
        {
            get { return BufferList.Count >= 1 ? BufferList[0].SlotCount : 0; }
            set { if (BufferList.Count >= 1) BufferList[0].SlotCount = value; }
        }

        [Subscription("ValidSlotsNumber", "Buffer1")]
        public int ValidSlotsNum1
        {
            get { return BufferList.Count >= 2 ? BufferList[1].SlotCount : 0; }
            set { if (BufferList.Count >= 2) BufferList[1].SlotCount = value; }
        }

        [Subscription("ValidSlotsNumber", "Buffer2")]
        public int ValidSlotsNum2
        {
            get { return BufferList.Count >= 3 ? BufferList[2].SlotCount : 0; }
            set { if (BufferList.Count >= 3) BufferList[2].SlotCount = value; }
        }

        /// <summary>
        /// Pushes a buffer station's wafer list into BufferList at the given index (0 = Buffer, 1 =
        /// Buffer1, 2 = Buffer2). Slot order follows IsSlotShowOpposite the same way as
        /// UpdateWafers. The first non-null list becomes the array the view binds to; later lists
        /// of the same slot count are copied slot by slot into those same objects.
        /// </summary>
        private void UpdateBufferWafers(WaferInfo[] sourceWaferInfos, int index)
        {
            // A null list from the subscription (no data yet) is skipped, as in UpdateWafers.
            if (sourceWaferInfos == null) return;
            // Example: a source of [s0, s1, s2] with IsSlotShowOpposite false is reversed to [s2,
            // s1, s0] before UpdateWaferInfo; with it true the order stays [s0, s1, s2]. ToArray
            // passes a new array, so the subscribed array is not reordered in place.
            WaferInfo[] wafers;
            if (IsSlotShowOpposite)
            {
                wafers = UpdateWaferInfo(sourceWaferInfos.ToArray());
            }
            else
            {
                wafers = UpdateWaferInfo(sourceWaferInfos.Reverse().ToArray());
            }

            // An index with no matching BufferList item discards the converted list; with one
            // item, data for index 1 or 2 is dropped here.
            if (BufferList.Count < index + 1)
                return;

            // Visibility of the station is refreshed from its enable flag on every update, so
            // toggling Buffer*.IsEnable takes effect with the next wafer list.
            if (index == 0)
            {
                BufferList[index].IsShow = BufferEnable;
            }
            else if (index == 1)
            {
                BufferList[index].IsShow = Buffer1Enable;
            }
            else if (index == 2)
            {
                BufferList[index].IsShow = Buffer2Enable;
            }
            // A list with another slot count replaces the array.
            if (BufferList[index].WaferInfos?.Length != wafers.Length)
            {
                BufferList[index].WaferInfos = wafers;
            }
            else
            {
                for (int i = 0; i < BufferList[index].WaferInfos.Length; i++)
                {
                    // Slot i of the display takes the data of converted slot i, so both arrays
                    // must have the same length, which the check above ensures.
                    BufferList[index].WaferInfos[i].Update(wafers[i]);
                }
            }
        }

        /// <summary>
        /// These selections are read by StartCycle; CycleFrom and CycleTo supply the start and end
        /// names as their Content text.
        /// </summary>
        [IgnorePropertyChange]
        public ComboBoxItem CycleFrom { get; set; }

        [IgnorePropertyChange]
        public ComboBoxItem CycleTo { get; set; }

        [IgnorePropertyChange]
        public bool Ll1IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll2IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll3IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll4IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll5IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll6IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll7IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Ll8IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool CoolingBuffer1IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool CoolingBuffer2IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Aligner1IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Aligner2IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool BufferIsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Buffer1IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Buffer2IsChecked { get; set; }

        /// <summary>
        /// LP1Enable drives the load port's IsShow in UpdateWafers; the Buffer enable flags below
        /// do the same for BufferList in UpdateBufferWafers.
        /// </summary>
        [Subscription("LP1.IsEnable")]
        public bool LP1Enable { get; set; }

        [Subscription("LP2.IsEnable")]
        public bool LP2Enable { get; set; }

        [Subscription("Aligner1.IsEnable")]
        public bool Aligner1Enable { get; set; }

        [Subscription("Aligner2.IsEnable")]
        public bool Aligner2Enable { get; set; }

        [Subscription("Buffer.IsEnable")]
        public bool BufferEnable { get; set; }

        [Subscription("Buffer1.IsEnable")]
        public bool Buffer1Enable { get; set; }

        [Subscription("Buffer2.IsEnable")]
        public bool Buffer2Enable { get; set; }

        [Subscription("PMA.IsEnable")]
        public bool PMAEnable { get; set; }

        [Subscription("PMB.IsEnable")]
        public bool PMBEnable { get; set; }

        [Subscription("CoolingBuffer1.IsEnable")]
        public bool CoolingBuffer1Enable { get; set; }

        [Subscription("CoolingBuffer2.IsEnable")]
        public bool CoolingBuffer2Enable { get; set; }
        public Visibility ServerVisibility { get; set; }
        [Subscription("System.Robot.IsLeftArmPressureSensorON")]
        public bool IsLeftArmPressureSensorON { get; set; }
        [Subscription("System.Robot.IsRightArmPressureSensorON")]
        public bool IsRightArmPressureSensorON { get; set; }

        [Subscription("LP1.InfoPadCarrierTypeInformation")]
        public string LP1CarrierType { get; set; }
        [Subscription("LP2.InfoPadCarrierTypeInformation")]
        public string LP2CarrierType { get; set; }
        [Subscription("LP3.InfoPadCarrierTypeInformation")]
        public string LP3CarrierType { get; set; }

        [Subscription("LP1.IsAutoDetectCarrierType")]
        public bool LP1IsAutoDetectCarrierType { get; set; }
        [Subscription("LP2.IsAutoDetectCarrierType")]
        public bool LP2IsAutoDetectCarrierType { get; set; }
        [Subscription("LP3.IsAutoDetectCarrierType")]
        public bool LP3IsAutoDetectCarrierType { get; set; }

        [Subscription("LP1.ValidCarrierTypeList")]
        public System.Tuple<int, string>[] LP1ValidCarrierTypeList { get; set; }
        [Subscription("LP2.ValidCarrierTypeList")]
        public System.Tuple<int, string>[] LP2ValidCarrierTypeList { get; set; }
        [Subscription("LP3.ValidCarrierTypeList")]
        public System.Tuple<int, string>[] LP3ValidCarrierTypeList { get; set; }

        [Subscription("System.IsNoRunning")]
        public bool IsNoRunning { get; set; }

        /// <summary>
        /// The manual carrier-type display is on exactly when that port's automatic carrier-type
        /// detection is off.
        /// </summary>
        public bool IsShowLP1CarrierType
        {
            get { return !LP1IsAutoDetectCarrierType; }
        }

        public bool IsShowLP2CarrierType
        {
            get { return !LP2IsAutoDetectCarrierType; }
        }

        public bool IsShowLP3CarrierType
        {
            get { return !LP3IsAutoDetectCarrierType; }
        }

        /// <summary>
        /// Both margin fields are Thickness structs overwritten by their property getters on each
        /// read; the getters return a copy, so changing a returned value does not alter the field.
        /// </summary>
        public Thickness _PMThickness = new Thickness(0,0,0,0);

        public Thickness _RobotThickness = new Thickness(0, 0, 0, 0);

        public Thickness PMThickness
        {
            get
            {
                // The first two branches set the same margin: identify-thickness off together with
                // either multi-size off, or multi-size on but not shown.
                if ((IsEnableIdentifyThickness == false) && (IsEnableMultiWaferSize == false))
                {
                    _PMThickness.Left = 0;
                    _PMThickness.Top = -100;
                    _PMThickness.Right = 0;
                    _PMThickness.Bottom = 0;
                }
                else if ((IsEnableIdentifyThickness == false) && (IsEnableMultiWaferSize == true)
                    && (IsEnableMultiWaferSizeShow == false))
                {
                    _PMThickness.Left = 0;
                    _PMThickness.Top = -100;
                    _PMThickness.Right = 0;
                    _PMThickness.Bottom = 0;
                }
                else
                {
                    // Reached when identify-thickness is on, or when multi-size is on and shown;
                    // e.g. identify false, multi-size true, show true gives (680, 645, 0, 50).
                    _PMThickness.Left = 680;
                    _PMThickness.Top = 645;
                    _PMThickness.Right = 0;
                    _PMThickness.Bottom = 50;
                }

                return _PMThickness;
            }
        }

        public Thickness RobotThickness
        {
            get
            {
                // Uses the same three-way choice as PMThickness, giving Top 300 in the first two
                // cases and (10, 633, 0, 10) otherwise.
                if ((IsEnableIdentifyThickness == false) && (IsEnableMultiWaferSize == false))
                {
                    _RobotThickness.Left = 0;
                    _RobotThickness.Top = 300;
                    _RobotThickness.Right = 0;
                    _RobotThickness.Bottom = 0;
                }
                else if ((IsEnableIdentifyThickness == false) && (IsEnableMultiWaferSize == true)
                    && (IsEnableMultiWaferSizeShow == false))
                {
                    _RobotThickness.Left = 0;
                    _RobotThickness.Top = 300;
                    _RobotThickness.Right = 0;
                    _RobotThickness.Bottom = 0;
                }
                else
                {
                    _RobotThickness.Left = 10;
                    _RobotThickness.Top = 633;
                    _RobotThickness.Right = 0;
                    _RobotThickness.Bottom = 10;
                }

                return _RobotThickness;
            }
        }

        /// <summary>
        /// Mirrors UpdateBufferWafers for the load port. When IsSlotShowOpposite is false the
        /// incoming slots are reversed before display, so the last source slot is drawn first; when
        /// true they keep source order. While the slot count stays the same, both branches refresh
        /// existing WaferInfo objects in place, so bindings already attached to each slot keep working.
        /// </summary>
        public override void UpdateWafers(WaferInfo[] sourceWaferInfos,int index)
        {
            // Both branches follow the same path as UpdateBufferWafers; the only difference is
            // whether the source order is reversed before UpdateWaferInfo.
            if (IsSlotShowOpposite)
            {
                var wafers = UpdateWaferInfo(sourceWaferInfos);
                if (sourceWaferInfos == null) return;
                // Only the first load port's visibility follows LP1Enable; other indexes keep
                // their IsShow value.
                if (index == 0 && FoupList[index] != null)
                {
                    FoupList[index].IsShow = LP1Enable;
                }

                // A list with another slot count replaces the array.
                if (FoupList[index].WaferInfos?.Length != wafers.Length)
                {
                    FoupList[index].WaferInfos = wafers;
                }
                else
                {
                    for (int i = 0; i < FoupList[index].WaferInfos.Length; i++)
                    {
                        FoupList[index].WaferInfos[i].Update(wafers[i]);
                    }
                }
            }
            else
            {
                // A null list is ignored before reversal, leaving the displayed slots unchanged
                // until real data arrives.
                if (sourceWaferInfos == null) return;
                var wafers = UpdateWaferInfo(sourceWaferInfos.Reverse().ToArray());
                if (index == 0 && FoupList[index] != null)
                {
                    FoupList[index].IsShow = LP1Enable;
                }

                if (FoupList[index].WaferInfos?.Length != wafers.Length)
                {
                    FoupList[index].WaferInfos = wafers;
                }
                else
                {
                    for (int i = 0; i < FoupList[index].WaferInfos.Length; i++)
                    {
                        FoupList[index].WaferInfos[i].Update(wafers[i]);
                    }
                }
            }
        }

        protected override void InitFoupList()
        {
            // The base runs first, and FoupList[0] is read right after it, so the base must leave
            // at least one load-port item in FoupList.
            base.InitFoupList();
            FoupList[0].FoupType = FoupType.LP25CN;
            // Only one buffer station (bufferSet[0], Buffer) is created, typed LL; this is what
            // limits the Buffer1 and Buffer2 properties to dropped writes and null or 0 reads.
            InitBufferList(1);
            BufferList[0].FoupType = FoupType.LL;
        }

        /// <summary>
        /// Each call replaces BufferList with a new collection of bufferCount items named from
        /// bufferSet; bufferCount above 3 indexes past bufferSet and throws, and 0 leaves an empty
        /// list.
        /// </summary>
        public void InitBufferList(int bufferCount)
        {
            BufferList = new ObservableCollection<FoupListItem>();
            for (int i = 0; i < bufferCount; i++)
            {
                var item = new FoupListItem()
                {
                    DeviceName = bufferSet[i].ToString(),
                    CarrierName = bufferSet[i].ToString(),
                    CarrierMode = LoadPortCarrierMode.Transfer,
                    Station = bufferSet[i],
                    IsShow = true
                };
                BufferList.Add(item);
            }
        }

        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
            // Adds nothing to the base behaviour; the incoming data goes straight to the base
            // method.
            base.InvokeBeforeUpdateProperty(data);
        }

        /// <summary>
        /// Virtual, so a subclass can keep some of these transfer choices; here the align, laser
        /// marker and T7 code options are all turned off in the option's settings.
        /// </summary>
        protected virtual void BeforeTransfer(WaferTransferOption option)
        {
            option.Setting.ShowAlign = false;
            option.Setting.ShowLaserMarker = false;
            option.Setting.ShowT7Code = false;
        }
    }
}
