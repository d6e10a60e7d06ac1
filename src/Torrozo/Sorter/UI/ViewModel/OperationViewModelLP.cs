/*
 * A single-load-port sorter operation page view model. It mirrors server data items into
 * properties through Subscription attributes and derives page visibility and margin values from
 * the system flags. It keeps the two buffer cassettes in a separate BufferList and turns user
 * commands into DoOperation calls on the InvokeClient service. BufferList is created only in
 * InitFoupList, so the buffer wafer and slot-count properties index BufferList[0] and [1] and
 * depend on that method having run first. Incoming wafer arrays go through UpdateWafers or
 * UpdateBufferWafers, which set the display order and then either adopt the array or update the
 * existing WaferInfo objects in place.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Torrozo.Core.Common;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Utilities;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
using EfemUI.Views.CarrierList;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using MECF.Framework.Common.Equipment;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.Util;

namespace Torrozo.Sorter.UI.ViewModel
{
    /// <summary>
    /// Extends the multi-load-port base, passing 1 to its constructor, and adds the buffer
    /// cassettes, cycle selection and per-port carrier type handling on top of the base FoupList.
    /// </summary>
    class OperationViewModelLP : OperationMultiLPViewModel
    {
        /// <summary>
        /// Public field created empty in the constructor; no other member of this class reads or
        /// fills it.
        /// </summary>
        public ObservableCollection<FoupListItem> _foupLists;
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
        public ObservableCollection<FoupListItem> BufferList { get; set; }
        public ICommand MapCommand { get; set; }
        /// <summary>
        /// Derived only from IsOnlineMode, so its value flips whenever the subscribed online flag
        /// changes.
        /// </summary>
        public bool EnablePageControl
        {
            get
            {
                return !IsOnlineMode; //offline only
            }
        }
        /// <summary>
        /// Each property below carries the data key it is subscribed to; its value comes from that
        /// key rather than from code in this class.
        /// </summary>
        [Subscription("System.Robot.CurrentReadSpeedData")]
        public int CurrentReadSpeedData { get; set; }
        [Subscription("FFU.FFU1Speed")]
        public int FFU1Speed { get; set; }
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
        /// <summary>
        /// Holds the LL1 thickness item, and the next property holds LL2, whatever their PM names
        /// suggest.
        /// </summary>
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

        /// <summary>
        /// The two-argument form pairs a key with a module name, here System; each Enable property
        /// below is simply the negation of the Disable flag above it.
        /// </summary>
        [Subscription("CoolingBuffer1Disable", "System")]
        public bool CoolingBuffer1Disable { get; set; }
        public bool CoolingBuffer1Enable { get { return !CoolingBuffer1Disable; } }
        [Subscription("CoolingBuffer2Disable", "System")]
        public bool CoolingBuffer2Disable { get; set; }
        public bool CoolingBuffer2Enable { get { return !CoolingBuffer2Disable; } }
        [Subscription("Aligner1Disable", "System")]
        public bool Aligner1Disable { get; set; }
        public bool Aligner1Enable { get { return !Aligner1Disable; } }
        [Subscription("Aligner2Disable", "System")]
        public bool Aligner2Disable { get; set; }
        public bool Aligner2Enable { get { return !Aligner2Disable; } }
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
        /// SlotShow1 and SlotShow2 are complementary: exactly one is Visible for any value of
        /// IsSlotShowOpposite, with SlotShow2 Visible when the flag is false.
        /// </summary>
        public Visibility SlotShow2
        {
            get
            {
                if (IsSlotShowOpposite)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
        }
        public Visibility SlotShow1
        {
            get
            {
                if (IsSlotShowOpposite)
                    return Visibility.Visible;
                return Visibility.Hidden;
            }
        }
        /// <summary>
        /// Hidden rather than Collapsed, so the thickness element keeps its layout space when
        /// identification is off.
        /// </summary>
        public Visibility EnableIdentifyThickness
        {
            get
            {
                if (IsEnableIdentifyThickness)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }
        /// <summary>
        /// Both the feature flag and its show flag must be true; either one false hides the
        /// element.
        /// </summary>
        public Visibility EnableMultiWaferSize
        {
            get
            {
                if (IsEnableMultiWaferSize && IsEnableMultiWaferSizeShow)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }
        [Subscription("ModuleWaferList", nameof(ModuleName.CoolingBuffer1))]
        public WaferInfo[] CoolingBuffer1Wafers { get; set; }

        /// <summary>
        /// Exposes only slot 0 of the cooling buffer list; a null list, meaning no data has arrived
        /// yet, yields null. The three properties below follow the same rule.
        /// </summary>
        public WaferInfo CoolingBuffer1Wafer { get { return CoolingBuffer1Wafers != null ? CoolingBuffer1Wafers[0] : null; } }

        [Subscription("ModuleWaferList", nameof(ModuleName.CoolingBuffer2))]
        public WaferInfo[] CoolingBuffer2Wafers { get; set; }

        public WaferInfo CoolingBuffer2Wafer { get { return CoolingBuffer2Wafers != null ? CoolingBuffer2Wafers[0] : null; } }

        [Subscription("ModuleWaferList", nameof(ModuleName.Aligner1))]
        public WaferInfo[] Aligner1Wafers { get; set; }

        public WaferInfo Aligner1Wafer { get { return Aligner1Wafers != null ? Aligner1Wafers[0] : null; } }

        [Subscription("ModuleWaferList", nameof(ModuleName.Aligner2))]
        public WaferInfo[] Aligner2Wafers { get; set; }

        public WaferInfo Aligner2Wafer { get { return Aligner2Wafers != null ? Aligner2Wafers[0] : null; } }
        
        /// <summary>
        /// No backing field: reads return the buffer item's current array, and writes go through
        /// UpdateBufferWafers, so buffer 1 lives only in BufferList[0].
        /// </summary>
        [Subscription("ModuleWaferList", nameof(ModuleName.Buffer1))]
        public WaferInfo[] LlbWaferInfo
        {
            get
            {
                return BufferList[0].WaferInfos;
            }
            set
            {
                UpdateBufferWafers(value, 0);
            }
        }

        [Subscription("ModuleWaferList", nameof(ModuleName.Buffer2))]
        public WaferInfo[] LlbWaferInfo2
        {
            get
            {
                return BufferList[1].WaferInfos;
            }
            set
            {
                UpdateBufferWafers(value, 1);
            }
        }

        /// <summary>
        /// The slot count is stored directly on the buffer item, so the cassette control bound to
        /// that item sees the new count without a copy here.
        /// </summary>
        [Subscription("ValidSlotsNumber", nameof(ModuleName.Buffer1))]
        public int ValidSlotsNum1
        {
            get { return BufferList[0].SlotCount; }
            set { BufferList[0].SlotCount = value; }
        }

        [Subscription("ValidSlotsNumber", nameof(ModuleName.Buffer2))]
        public int ValidSlotsNum2
        {
            get { return BufferList[1].SlotCount; }
            set { BufferList[1].SlotCount = value; }
        }

        /// <summary>
        /// Buffer wafers are always reversed, unlike the load port, so the top slot shows first
        /// regardless of IsSlotShowOpposite. A null list (no data yet) is skipped.
        /// </summary>
        private void UpdateBufferWafers(WaferInfo[] sourceWaferInfos, int index)
        {
            if (sourceWaferInfos == null) return;
            // The reversed order goes to the base UpdateWaferInfo. For example, a source of slots
            // 1, 2, 3 arrives as 3, 2, 1.
            WaferInfo[] wafers = UpdateWaferInfo(sourceWaferInfos.Reverse().ToArray());
            if (BufferList[index].WaferInfos?.Length != wafers.Length)
            {
                // The first update, or one with another slot count, adopts the new array; later
                // updates copy into the existing WaferInfo objects so bound controls keep their
                // references.
                BufferList[index].WaferInfos = wafers;
            }
            else
            {
                for (int i = 0; i < BufferList[index].WaferInfos.Length; i++)
                {
                    // Copies each incoming wafer's data into the existing object at the same
                    // index; lengths are equal here, so both arrays share the same indices.
                    BufferList[index].WaferInfos[i].Update(wafers[i]);
                }
            }
        }

        /// <summary>
        /// Properties marked IgnorePropertyChange hold the user's cycle selections. StartCycle
        /// reads the two combo boxes and the check flags for Aligner, LL1, LL2, Buffer and
        /// CoolingBuffer.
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
        public bool Buffer1IsChecked { get; set; }

        [IgnorePropertyChange]
        public bool Buffer2IsChecked { get; set; }
        /// <summary>
        /// A plain property with no subscription; it is not set anywhere in this class.
        /// </summary>
        public Visibility ServerVisibility { get; set; }

        [Subscription("System.Robot.IsLeftArmPressureSensorON")]
        public bool IsLeftArmPressureSensorON { get; set; }

        [Subscription("System.Robot.IsRightArmPressureSensorON")]
        public bool IsRightArmPressureSensorON { get; set; }

        /// <summary>
        /// Explicit backing fields for the carrier type text of each load port, filled through the
        /// subscribed properties.
        /// </summary>
        private string _lp1CarrierType;
        [Subscription("LP1.InfoPadCarrierTypeInformation")]
        public string LP1CarrierType { get => _lp1CarrierType; set => _lp1CarrierType = value; }

        private string _lp2CarrierType;
        [Subscription("LP2.InfoPadCarrierTypeInformation")]
        public string LP2CarrierType { get => _lp2CarrierType; set => _lp2CarrierType = value; }

        private string _lp3CarrierType;
        [Subscription("LP3.InfoPadCarrierTypeInformation")]
        public string LP3CarrierType { get => _lp3CarrierType; set => _lp3CarrierType = value; }

        [Subscription("LP1.IsAutoDetectCarrierType")]
        public bool LP1IsAutoDetectCarrierType { get; set; }

        [Subscription("LP2.IsAutoDetectCarrierType")]
        public bool LP2IsAutoDetectCarrierType { get; set; }

        [Subscription("LP3.IsAutoDetectCarrierType")]
        public bool LP3IsAutoDetectCarrierType { get; set; }

        [Subscription("LP1.ValidCarrierTypeList")]
        public Tuple<int, string>[] LP1ValidCarrierTypeList { get; set; }

        [Subscription("LP2.ValidCarrierTypeList")]
        public Tuple<int, string>[] LP2ValidCarrierTypeList { get; set; }

        [Subscription("LP3.ValidCarrierTypeList")]
        public Tuple<int, string>[] LP3ValidCarrierTypeList { get; set; }

        /// <summary>
        /// The manual carrier type selection is shown only when the port does not auto-detect the
        /// type.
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
        /// Reused margin values that the PMThickness and RobotThickness getters overwrite on every
        /// read. Thickness is a struct, so each getter returns a copy of the updated value.
        /// </summary>
        public Thickness _PMThickness = new Thickness(0, 0, 0, 0);
        public Thickness _RobotThickness = new Thickness(0, 0, 0, 0);

        public Thickness PMThickness
        {
            get
            {
                // The first two branches give the same margin, 0, -100, 0, 0, which pushes the
                // element up out of view. Any other combination, such as identify off with
                // multi-size and its show flag both on, falls to the else branch and gives 680,
                // 645, 0, 50.
                if (!IsEnableIdentifyThickness && !IsEnableMultiWaferSize)
                {
                    _PMThickness.Left = 0;
                    _PMThickness.Top = -100;
                    _PMThickness.Right = 0;
                    _PMThickness.Bottom = 0;
                }
                else if (!IsEnableIdentifyThickness && IsEnableMultiWaferSize && !IsEnableMultiWaferSizeShow)
                {
                    //PM上面的success隐藏
                    _PMThickness.Left = 0;
                    _PMThickness.Top = -100;
                    _PMThickness.Right = 0;
                    _PMThickness.Bottom = 0;
                }
                else
                {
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
                // Mirrors PMThickness with the same three cases: 0, 300, 0, 0 when neither
                // identification nor a shown multi-size option is active, otherwise 10, 633, 0,
                // 10.
                if (!IsEnableIdentifyThickness && !IsEnableMultiWaferSize)
                {
                    _RobotThickness.Left = 0;
                    _RobotThickness.Top = 300;
                    _RobotThickness.Right = 0;
                    _RobotThickness.Bottom = 0;
                }
                else if (!IsEnableIdentifyThickness && IsEnableMultiWaferSize && !IsEnableMultiWaferSizeShow)
                {
                    //robot 上面的success隐藏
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
        /// Load port wafers are reversed only when IsSlotShowOpposite is false, while buffers are
        /// always reversed. With the flag true, slots 1 to 25 keep their order; with it false, slot
        /// 25 comes first.
        /// </summary>
        public override void UpdateWafers(WaferInfo[] sourceWaferInfos, int index)
        {
            WaferInfo[] wafers = IsSlotShowOpposite
                ? UpdateWaferInfo(sourceWaferInfos)
                : UpdateWaferInfo(sourceWaferInfos.Reverse().ToArray());
            // Same in-place update as the buffers while the slot count stays the same.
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

        public ICommand WaferTransferOptionCommand { get; set; }
        /// <summary>
        /// InitBufferList indexes this array by position, so it supports at most two buffers.
        /// </summary>
        protected readonly ModuleName[] bufferSet = { ModuleName.Buffer1, ModuleName.Buffer2 };

        /// <summary>
        /// Wires each command to its handler. Most handlers pass the command parameter straight to
        /// a named server operation.
        /// </summary>
        public OperationViewModelLP()
            : base(1)
        {
            WaferTransferOptionCommand = new DelegateCommand<WaferTransferOption>(BeforeTransfer);
            SetWaferSize3 = new DelegateCommand<string>(PerformSetWaferSize3);
            SetWaferSize4 = new DelegateCommand<string>(PerformSetWaferSize4);
            SetWaferSize6 = new DelegateCommand<string>(PerformSetWaferSize6);
            SetWaferSize8 = new DelegateCommand<string>(PerformSetWaferSize8);
            SetWaferThick = new DelegateCommand<string>(PerformSetWaferThick);
            SetWaferThin = new DelegateCommand<string>(PerformSetWaferThin);
            SetLPSlot13 = new DelegateCommand<string>(PerformSetSlot13);
            SetLPSlot25 = new DelegateCommand<string>(PerformSetSlot25);
            StartCycleCommand = new DelegateCommand<object>(StartCycle);
            SetFFUCommand = new DelegateCommand<string>(SetFFUSpeed);
            MapCommand = new DelegateCommand<DependencyObject>(DoMap);
            SetTransCarrierTypeCommand = new DelegateCommand<string>(SetTransCarrierType);
            _foupLists = new ObservableCollection<FoupListItem>();
        }

        /// <summary>
        /// Reads the command name and target attached to the sender through CommandHelper and sends
        /// them as one operation, so the view decides what is mapped.
        /// </summary>
        protected void DoMap(DependencyObject sender)
        {
            CommandItem item = CommandHelper.GetCommandItem(sender);
            Singleton<InvokeClient>.Instance.Service.DoOperation(item.CommandName, item.Target);
        }

        /// <summary>
        /// Selects the subscribed carrier type list for LP1, LP2 or LP3. Any other id leaves the
        /// list null and ends with a message box, as does a port whose list has not arrived.
        /// </summary>
        private void SetTransCarrierType(string loadPortId)
        {
            Tuple<int, string>[] carrierTypes = null;
            switch (loadPortId)
            {
                case "LP1":
                    carrierTypes = LP1ValidCarrierTypeList;
                    break;
                case "LP2":
                    carrierTypes = LP2ValidCarrierTypeList;
                    break;
                case "LP3":
                    carrierTypes = LP3ValidCarrierTypeList;
                    break;
            }
            if (carrierTypes == null)
            {
                MessageBox.Show($"{loadPortId}ValidCarrierTypeList is null", "Value Null");
                return;
            }
            var dialog = new SelectCarrierTypeDialog(carrierTypes);
            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true sends the choice. For
            // example, choosing on LP2 sends LP2.SetInfoPadIndex with the dialog's SelectIndex.
            if (result != null && result.Value)
            {
                Singleton<InvokeClient>.Instance.Service.DoOperation($"{loadPortId}.SetInfoPadIndex", dialog.SelectIndex);
            }
        }

        /// <summary>
        /// The speed is sent as the raw command parameter string, with no parsing or range check
        /// here.
        /// </summary>
        private void SetFFUSpeed(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("FFU.SetSpeed", obj);
        }

        /// <summary>
        /// This and the following setters each forward the command parameter unchanged to a fixed
        /// System operation, one per slot count, wafer size or thickness.
        /// </summary>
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
            // Nothing is sent until both a source and a destination are chosen in the combo boxes.
            if (CycleFrom == null || CycleTo == null)
                return;
            // Modules are added in a fixed order whatever order they were checked in. For example,
            // Buffer2 and Aligner1 checked give Aligner1, Buffer2. Only the Ll1 and Ll2 flags are
            // read here.
            List<string> selectedPorts = new List<string>();
            if (Aligner1IsChecked)
                selectedPorts.Add("Aligner1");
            if (Aligner2IsChecked)
                selectedPorts.Add("Aligner2");
            if (Ll1IsChecked)
                selectedPorts.Add("LL1");
            if (Ll2IsChecked)
                selectedPorts.Add("LL2");
            if (Buffer1IsChecked)
                selectedPorts.Add("Buffer1");
            if (Buffer2IsChecked)
                selectedPorts.Add("Buffer2");
            if (CoolingBuffer1IsChecked)
                selectedPorts.Add("CoolingBuffer1");
            if (CoolingBuffer2IsChecked)
                selectedPorts.Add("CoolingBuffer2");
            // The cycle starts only when the parameter's text is Cycle. The combo box contents are
            // cast to string, so each item's Content must be a string.
            if (obj.ToString() == "Cycle")
            {
                Singleton<InvokeClient>.Instance.Service.DoOperation("System.StartCycle", (string)CycleFrom.Content, (string)CycleTo.Content, selectedPorts.ToArray());
            }
        }

        /// <summary>
        /// Turns off the align, laser marker and T7 code options in the transfer dialog settings;
        /// it is virtual so a subclass can change what is shown.
        /// </summary>
        protected virtual void BeforeTransfer(WaferTransferOption option)
        {
            option.Setting.ShowAlign = false;
            option.Setting.ShowLaserMarker = false;
            option.Setting.ShowT7Code = false;
        }

        /// <summary>
        /// After the base builds FoupList, marks the single load port as an open cassette and
        /// creates the two buffers as open buffer cassettes. The buffer properties above depend on
        /// this order.
        /// </summary>
        protected override void InitFoupList()
        {
            base.InitFoupList();

            FoupList[0].FoupType = FoupType.OpenCassette;
            InitBufferList(2);
            BufferList[0].FoupType = FoupType.OpenBufferCassette;
            BufferList[1].FoupType = FoupType.OpenBufferCassette;
        }

        /// <summary>
        /// Replaces BufferList with a new collection on each call, so any earlier wafer arrays and
        /// slot counts are dropped. Each item takes its device name, carrier name and station from
        /// bufferSet and is set to transfer mode.
        /// </summary>
        public void InitBufferList(int loadLockCount)
        {
            BufferList = new ObservableCollection<FoupListItem>();
            for (int i = 0; i < loadLockCount; i++)
            {
                var info = new FoupListItem
                {
                    DeviceName = bufferSet[i].ToString(),
                    CarrierName = bufferSet[i].ToString(),
                    CarrierMode = LoadPortCarrierMode.Transfer,
                    Station = bufferSet[i],
                };
                BufferList.Add(info);
            }
        }

        /// <summary>
        /// Only calls the base implementation and adds no handling of its own.
        /// </summary>
        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
            base.InvokeBeforeUpdateProperty(data);
        }

    }
}
