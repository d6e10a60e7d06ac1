/*
 * Backs an operation page for a sorter with two load ports and two buffers. Properties marked
 * [Subscription] carry the data key, and sometimes a module, that each value comes from. Derived
 * getters turn those values into visibilities, enable flags and margins for the view. Wafer arrays
 * for load ports and buffers are reversed as needed and then either stored whole or copied into
 * the existing WaferInfo objects. Commands send operation names and their parameters through
 * Singleton<InvokeClient>.Instance.Service.DoOperation. The buffer properties index into
 * BufferList, so InitFoupList, which calls InitBufferList(2), must run before they are read or
 * set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using MECF.Framework.Common.Equipment;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Sorter.UI.ViewModel;
using System.Windows.Controls;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
using Torrozo.Core.Common;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.Utilities;
using EfemUI;
using EfemUI.Controls;

namespace Torrozo.Sorter.UI.ViewModel
{
    class OperationViewModel2LP : OperationMultiLPViewModel
    {
        public ObservableCollection<FoupListItem> _foupLists;

        /// <summary>
        /// Bound to StartCycle, which sends a cycle request only when its parameter's text is
        /// "Cycle" and both CycleFrom and CycleTo are set.
        /// </summary>
        public ICommand StartCycleCommand { get; set; }

        /// <summary>
        /// Each wafer size, thickness and slot command forwards its string parameter unchanged to a
        /// matching System operation, for example SetWaferSize6 sends "System.SetWaferSize6".
        /// </summary>
        public ICommand SetWaferSize3 { get; set; }//WaferSize3/4/6/8
        public ICommand SetWaferSize4 { get; set; }
        public ICommand SetWaferSize6 { get; set; }
        public ICommand SetWaferSize8 { get; set; }

        public ICommand SetWaferThick { get; set; }

        public ICommand SetWaferThin { get; set; }

        public ICommand SetLPSlot13 { get; set; }

        public ICommand SetLPSlot25 { get; set; }

        /// <summary>
        /// Sends "FFU.SetSpeed" with the command parameter as given; the view model does not check
        /// the speed value.
        /// </summary>
        public ICommand SetFFUCommand { get; set; }
        //20211227 add
        public ICommand SetTransCarrierTypeCommand { get; set; }
        /// <summary>
        /// Runs DoMap, which reads the command name and target from the control that raised the
        /// command.
        /// </summary>
        public ICommand MapCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Holds one item per buffer, built by InitBufferList; index 0 is Buffer1 and index 1 is
        /// Buffer2, matching the order in bufferSet.
        /// </summary>
        public ObservableCollection<FoupListItem> BufferList { get; set; }

        /// <summary>
        /// 是否手动模式，是否启用 Page控制
        /// </summary>
        public bool EnablePageControl { get { return !IsOnlineMode; } }

        #region subscriptions

        [Subscription("System.Robot.CurrentReadSpeedData")]
        public int CurrentReadSpeedData { get; set; }

        [Subscription("FFU.FFU1Speed")]
        public int FFU1Speed { get; set; }

        /// <summary>
        /// EnablePageControl returns the negation of this, so page controls are enabled only when
        /// the system is not online.
        /// </summary>
        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }

        [Subscription("LP1.WaferSizeInfo")]//代码优化添加wafersize，保留原来版本的代码，因为WET升级版本的时候要用到的源代码是EFEM2LP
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

        [Subscription("Robot.Blade1WaferSize")]//SCHEMAS-5457 Wafer size display abnormal on Robot Module
        public string WaferSizeRobot1 { get; set; }

        [Subscription("Robot.Blade2WaferSize")]
        public string WaferSizeRobot2 { get; set; }

        [Subscription("Robot.WaferSize")]
        public string WaferSizeRobot { get; set; }

        //For wafer-thickness 
        [Subscription("LP1.WaferThickness")]//代码优化添加wafersize，保留原来版本的代码，因为WET升级版本的时候要用到的源代码是EFEM2LP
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

        [Subscription("LP1.ValidSlotsNumber")]//SCHEMAS-5457 Wafer size display abnormal
        public int LP1ValidSlotsNumber
        {
            get;
            set;
        }

        [Subscription("LP2.ValidSlotsNumber")]//SCHEMAS-5457 Wafer size display abnormal
        public int LP2ValidSlotsNumber { get; set; }

        [Subscription("CoolingBuffer1Disable", "System")]
        public bool CoolingBuffer1Disable { get; set; }
        /// <summary>
        /// Inverted copy of the disable flag, so a binding can use it directly as an enable value;
        /// the same pattern repeats for the other cooling buffer and the aligners.
        /// </summary>
        public bool CoolingBuffer1Enable { get => !CoolingBuffer1Disable; }

        [Subscription("CoolingBuffer2Disable", "System")]
        public bool CoolingBuffer2Disable { get; set; }
        public bool CoolingBuffer2Enable { get => !CoolingBuffer2Disable; }

        [Subscription("Aligner1Disable", "System")]
        public bool Aligner1Disable { get; set; }
        public bool Aligner1Enable { get => !Aligner1Disable; }

        [Subscription("Aligner2Disable", "System")]
        public bool Aligner2Disable { get; set; }
        public bool Aligner2Enable { get => !Aligner2Disable; }

        [Subscription("System.IsEnableBufferMap")]
        public bool IsBufferMapEnable { get; set; }

        [Subscription("System.IsEnableIdentifyThickness")]
        public bool IsEnableIdentifyThickness { get; set; }

        [Subscription("System.IsEnableMultiWaferSize")]
        public bool IsEnableMultiWaferSize { get; set; }

        [Subscription("System.IsEnableMultiWaferSizeShow")]
        public bool IsEnableMultiWaferSizeShow { get; set; }

        /// <summary>
        /// Read by SlotShow1, SlotShow2 and UpdateWafers, so one flag switches both the slot labels
        /// and the order of load port wafers.
        /// </summary>
        [Subscription("System.IsSlotShowOpposite")]
        public bool IsSlotShowOpposite { get; set; }

        /// <summary>
        /// SlotShow1 and SlotShow2 are always opposite: when IsSlotShowOpposite is true SlotShow1
        /// is Visible and SlotShow2 is Hidden, and the reverse when it is false.
        /// </summary>
        public Visibility SlotShow2 { get => (IsSlotShowOpposite ? Visibility.Hidden : Visibility.Visible); }
        public Visibility SlotShow1 { get => (!IsSlotShowOpposite ? Visibility.Hidden : Visibility.Visible); }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the hidden element still takes its layout space
        /// and the other elements keep their places.
        /// </summary>
        public Visibility EnableIdentifyThickness
        {
            get
            {
                if (IsEnableIdentifyThickness)
                    return Visibility.Visible;
                return Visibility.Hidden;
            }
        }

        /// <summary>
        /// Visible only when multi wafer size is enabled and its display is switched on as well;
        /// either flag alone gives Hidden.
        /// </summary>
        public Visibility EnableMultiWaferSize
        {//SCHEMAS-6122 a th the WaferSize is to large in single WaferSize mode
            get
            {
                if (IsEnableMultiWaferSize && IsEnableMultiWaferSizeShow)
                    return Visibility.Visible;
                return Visibility.Hidden;
            }
        }

        [Subscription("ModuleWaferList", "CoolingBuffer1")]
        public WaferInfo[] CoolingBuffer1Wafers { get; set; }
        /// <summary>
        /// First wafer of the module list, or null while no list has been received; the aligner
        /// getters below follow the same rule.
        /// </summary>
        public WaferInfo CoolingBuffer1Wafer { get => CoolingBuffer1Wafers != null ? CoolingBuffer1Wafers[0] : null; }

        [Subscription("ModuleWaferList", "CoolingBuffer2")]
        public WaferInfo[] CoolingBuffer2Wafers { get; set; }
        public WaferInfo CoolingBuffer2Wafer { get => CoolingBuffer2Wafers != null ? CoolingBuffer2Wafers[0] : null; }

        [Subscription("ModuleWaferList", "Aligner1")]
        public WaferInfo[] Aligner1Wafers { get; set; }
        public WaferInfo Aligner1Wafer { get => Aligner1Wafers != null ? Aligner1Wafers[0] : null; }

        [Subscription("ModuleWaferList", "Aligner2")]
        public WaferInfo[] Aligner2Wafers { get; set; }
        public WaferInfo Aligner2Wafer { get => Aligner2Wafers != null ? Aligner2Wafers[0] : null; }

        /// <summary>
        /// Has no backing field: the setter hands incoming data to UpdateBufferWafers, and the
        /// getter reads back whatever BufferList[0] now holds.
        /// </summary>
        [Subscription("ModuleWaferList", "Buffer1")]
        public WaferInfo[] LlbWaferInfo//SCHEMAS-6764 Hide the wafer flip symbol of the Buffer in the operation page
        {
            get
            {
                return this.BufferList[0].WaferInfos;
            }
            set
            {
                UpdateBufferWafers(value, 0);
            }
        }

        [Subscription("ModuleWaferList", "Buffer2")]
        public WaferInfo[] LlbWaferInfo2
        {
            get
            {
                return this.BufferList[1].WaferInfos;
            }
            set
            {
                UpdateBufferWafers(value, 1);
            }
        }

        /// <summary>
        /// The slot count is stored straight in BufferList[0].SlotCount, so it needs BufferList
        /// built just as the wafer properties do.
        /// </summary>
        [Subscription("ValidSlotsNumber", "Buffer1")]//SCHEMAS-5457 Wafer size display abnorma 
        public int ValidSlotsNum1
        {
            get
            {
                return BufferList[0].SlotCount;
            }
            set
            {
                BufferList[0].SlotCount = value;
            }
        }

        [Subscription("ValidSlotsNumber", "Buffer2")]//SCHEMAS-5457 Wafer size display abnormal
        public int ValidSlotsNum2
        {
            get
            {
                return BufferList[1].SlotCount;
            }
            set
            {
                BufferList[1].SlotCount = value;
            }
        }
        private void UpdateBufferWafers(WaferInfo[] sourceWaferInfos, int index)
        {
            // Buffer slots arrive in the opposite order from how they are drawn, so the array is
            // always reversed here, unlike UpdateWafers, which reverses only when
            // IsSlotShowOpposite is false. A null source array (no data yet) is skipped.
            if (sourceWaferInfos == null) return;
            WaferInfo[] wafers = UpdateWaferInfo(sourceWaferInfos.Reverse().ToArray());
            // The first update, or one with another slot count, stores the array itself. Later
            // updates copy into the existing WaferInfo objects one by one, so bindings that hold
            // those objects keep working and see the changes.
            if (this.BufferList[index].WaferInfos?.Length != wafers.Length)
            {
                this.BufferList[index].WaferInfos = wafers;
            }
            else
            {
                // Lengths were found equal above, so wafers[i] is always in range within this
                // loop.
                for (int i = 0; i < this.BufferList[index].WaferInfos.Length; i++)
                {
                    this.BufferList[index].WaferInfos[i].Update(wafers[i]);
                }
            }
        }
        #endregion

        #region 


        /// <summary>
        /// StartCycle casts the Content of these items to string, so the combo box items bound here
        /// must hold string content.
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

        //change style as per server mode
        public Visibility ServerVisibility { get; set; }

        #endregion
        #region 
        [Subscription("System.Robot.IsLeftArmPressureSensorON")]
        public bool IsLeftArmPressureSensorON { get; set; }

        [Subscription("System.Robot.IsRightArmPressureSensorON")]
        public bool IsRightArmPressureSensorON { get; set; }

        /// <summary>
        /// Backing field that stays null until the LP1 carrier type value first arrives.
        /// </summary>
        private string _lp1CarrierType = null;
        [Subscription("LP1.InfoPadCarrierTypeInformation")]
        public string LP1CarrierType
        {
            get => _lp1CarrierType;
            set => _lp1CarrierType = value;
        }
        private string _lp2CarrierType = null;
        [Subscription("LP2.InfoPadCarrierTypeInformation")]
        public string LP2CarrierType
        {
            get => _lp2CarrierType;
            set => _lp2CarrierType = value;
        }
        /// <summary>
        /// LP3 is handled even though this page sets up two load ports; SetTransCarrierType accepts
        /// "LP3" in the same way as the other two.
        /// </summary>
        private string _lp3CarrierType = null;
        [Subscription("LP3.InfoPadCarrierTypeInformation")]
        public string LP3CarrierType
        {
            get => _lp3CarrierType;
            set => _lp3CarrierType = value;
        }

        /// <summary>
        /// When auto detection is off, IsShowLP1CarrierType becomes true so the user can set the
        /// carrier type by hand.
        /// </summary>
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
        /// 手动模式，可设置 Carrier类型
        /// </summary>
        public bool IsShowLP1CarrierType { get { return !LP1IsAutoDetectCarrierType; } }
        public bool IsShowLP2CarrierType { get { return !LP2IsAutoDetectCarrierType; } }
        public bool IsShowLP3CarrierType { get { return !LP3IsAutoDetectCarrierType; } }

        /// <summary>
        /// Chooses the carrier type list for the given port, shows a dialog to pick one entry, and
        /// sends the chosen index back to that port.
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
            // A null list can mean the port has not published its list yet, or that loadPortId is
            // not LP1, LP2 or LP3. In both cases the user is told and no dialog opens.
            if (carrierTypes == null)
            {
                MessageBox.Show(loadPortId + "ValidCarrierTypeList is null", "Value Null");
            }
            else
            {
                EfemUI.Views.CarrierList.SelectCarrierTypeDialog dialog = new EfemUI.Views.CarrierList.SelectCarrierTypeDialog(carrierTypes);
                // ShowDialog returns a nullable bool; the operation is sent only when it is true,
                // so closing or cancelling the dialog sends nothing.
                if (dialog.ShowDialog().Value)
                {
                    // For loadPortId "LP2" the operation name becomes "LP2.SetInfoPadIndex", with
                    // the dialog's SelectIndex as its single argument.
                    Singleton<InvokeClient>.Instance.Service.DoOperation(loadPortId + ".SetInfoPadIndex", new object[] { dialog.SelectIndex });
                }
            }
        }

        #endregion

        #region Modify for SCHEMAS-3211
        /// <summary>
        /// Thickness is a struct, so each getter below sets all four sides of its field on every
        /// read and returns a copy, and a caller cannot change the stored value through the result.
        /// </summary>
        public Thickness _RobotThickness = new Thickness(0, 0, 0, 0);
        public Thickness _PMThickness = new Thickness(0, 0, 0, 0);
        /// <summary>
        /// Two of the three branches give the same margin. Example: with identify thickness off,
        /// multi size on and multi size display off, the middle branch gives (0, -100, 0, 0). If
        /// identify thickness is on, the last branch gives (680, 645, 0, 50) whatever the other
        /// flags are.
        /// </summary>
        public Thickness PMThickness
        {
            get
            {
                if (!IsEnableIdentifyThickness && !IsEnableMultiWaferSize)
                {
                    _PMThickness.Left = 0; _PMThickness.Top = -100; _PMThickness.Right = 0; _PMThickness.Bottom = 0;
                }
                else if (!IsEnableIdentifyThickness && IsEnableMultiWaferSize && !IsEnableMultiWaferSizeShow)
                {
                    _PMThickness.Left = 0; _PMThickness.Top = -100; _PMThickness.Right = 0; _PMThickness.Bottom = 0;
                }
                else
                {
                    _PMThickness.Left = 680; _PMThickness.Top = 645; _PMThickness.Right = 0; _PMThickness.Bottom = 50;
                }
                return _PMThickness;
            }
        }

        /// <summary>
        /// Uses the same three conditions as PMThickness. (0, 300, 0, 0) is used unless identify
        /// thickness is on or the multi size display is shown, and then (10, 633, 0, 10) is used.
        /// </summary>
        public Thickness RobotThickness
        {
            get
            {
                if (!IsEnableIdentifyThickness && !IsEnableMultiWaferSize)
                {
                    _RobotThickness.Left = 0; _RobotThickness.Top = 300; _RobotThickness.Right = 0; _RobotThickness.Bottom = 0;
                }
                else if (!IsEnableIdentifyThickness && IsEnableMultiWaferSize && !IsEnableMultiWaferSizeShow)
                {
                    _RobotThickness.Left = 0; _RobotThickness.Top = 300; _RobotThickness.Right = 0; _RobotThickness.Bottom = 0;
                }
                else
                {
                    _RobotThickness.Left = 10; _RobotThickness.Top = 633; _RobotThickness.Right = 0; _RobotThickness.Bottom = 10;
                }
                return _RobotThickness;
            }
        }
        #endregion

        /// <summary>
        /// Same store or copy logic as UpdateBufferWafers, but for FoupList, and the reversal here
        /// depends on IsSlotShowOpposite.
        /// </summary>
        public override void UpdateWafers(WaferInfo[] sourceWaferInfos, int index)
        {
            // Example: a source of [s1, s2, s3] is passed on as is when IsSlotShowOpposite is
            // true, and as [s3, s2, s1] when it is false.
            WaferInfo[] wafers = IsSlotShowOpposite
                ? UpdateWaferInfo(sourceWaferInfos)
                : UpdateWaferInfo(sourceWaferInfos.Reverse().ToArray());
            // As with the buffers, the array is assigned once per slot count and then updated in
            // place.
            if (this.FoupList[index].WaferInfos?.Length != wafers.Length)
            {
                this.FoupList[index].WaferInfos = wafers;
            }
            else
            {
                for (int i = 0; i < this.FoupList[index].WaferInfos.Length; i++)
                {
                    this.FoupList[index].WaferInfos[i].Update(wafers[i]);
                }
            }
        }

        /// <summary>
        /// Passes 2 to the base, which matches the two FoupList entries that InitFoupList sets up,
        /// and wires each command to its handler.
        /// </summary>
        public OperationViewModel2LP() : base(2)
        {
            WaferTransferOptionCommand = new DelegateCommand<WaferTransferOption>(BeforeTransfer);
            
            #region Wafersize change
            SetWaferSize3 = new DelegateCommand<string>(PerformSetWaferSize3);
            SetWaferSize4 = new DelegateCommand<string>(PerformSetWaferSize4);
            SetWaferSize6 = new DelegateCommand<string>(PerformSetWaferSize6);
            SetWaferSize8 = new DelegateCommand<string>(PerformSetWaferSize8);
            SetWaferThick = new DelegateCommand<string>(PerformSetWaferThick);
            SetWaferThin = new DelegateCommand<string>(PerformSetWaferThin);
            SetLPSlot13 = new DelegateCommand<string>(PerformSetSlot13);
            SetLPSlot25 = new DelegateCommand<string>(PerformSetSlot25);

            #endregion

            StartCycleCommand = new DelegateCommand<object>(StartCycle);

            SetFFUCommand = new DelegateCommand<string>(SetFFUSpeed);
            MapCommand = new DelegateCommand<DependencyObject>(DoMap);
            SetTransCarrierTypeCommand = new DelegateCommand<string>(SetTransCarrierType);

            _foupLists = new ObservableCollection<FoupListItem>();
        }

        /// <summary>
        /// CommandHelper gets the CommandItem attached to the sender; its CommandName becomes the
        /// operation name and its Target the only argument.
        /// </summary>
        protected void DoMap(DependencyObject sender)
        {
            CommandItem item = CommandHelper.GetCommandItem(sender);
            Singleton<InvokeClient>.Instance.Service.DoOperation(item.CommandName, new object[] { item.Target });
        }

        private void SetFFUSpeed(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("FFU.SetSpeed", new object[] { obj });
        }

        private void PerformSetSlot13(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetSlot13", new object[] { obj });
        }
        private void PerformSetSlot25(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetSlot25", new object[] { obj });
        }

        private void PerformSetWaferSize8(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize8", new object[] { obj });
        }

        private void PerformSetWaferSize6(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize6", new object[] { obj });
        }

        private void PerformSetWaferSize4(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize4", new object[] { obj });
        }

        private void PerformSetWaferSize3(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferSize3", new object[] { obj });
        }

        private void PerformSetWaferThick(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferThick", new object[] { obj });
        }

        private void PerformSetWaferThin(string obj)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation("System.SetWaferThin", new object[] { obj });
        }

        /// <summary>
        /// Chamber names are added in a fixed order (aligners, load locks, buffers, cooling
        /// buffers), whatever order the user ticked them in, and only the boxes checked here are
        /// sent.
        /// </summary>
        private void StartCycle(object obj)
        {
            // Returns without any message if either end of the cycle has not been chosen.
            if (CycleFrom == null || CycleTo == null) return;
            List<string> listChambers = new List<string>();
            if (Aligner1IsChecked) listChambers.Add("Aligner1");
            if (Aligner2IsChecked) listChambers.Add("Aligner2");
            if (Ll1IsChecked) listChambers.Add("LL1");
            if (Ll2IsChecked) listChambers.Add("LL2");
            if (Buffer1IsChecked) listChambers.Add("Buffer1");
            if (Buffer2IsChecked) listChambers.Add("Buffer2");
            if (CoolingBuffer1IsChecked) listChambers.Add("CoolingBuffer1");
            if (CoolingBuffer2IsChecked) listChambers.Add("CoolingBuffer2");

            if (obj.ToString() == "Cycle")
            {
                // Example: with CycleFrom "LP1", CycleTo "LP2" and only Aligner1 and Buffer2
                // checked, this sends "System.StartCycle", "LP1", "LP2", ["Aligner1", "Buffer2"].
                Singleton<InvokeClient>.Instance.Service.DoOperation("System.StartCycle", (string)CycleFrom.Content, (string)CycleTo.Content, listChambers.ToArray());
            }
        }

        public ICommand WaferTransferOptionCommand { get; set; }
        /// <summary>
        /// Hides the align, laser marker and T7 code options in the transfer settings; it is
        /// virtual, so a subclass can show some of them again.
        /// </summary>
        protected virtual void BeforeTransfer(WaferTransferOption option)
        {
            option.Setting.ShowAlign = false;
            option.Setting.ShowLaserMarker = false;
            option.Setting.ShowT7Code = false;
        }

        /// <summary>
        /// The base builds FoupList first, so indexes 0 and 1 exist before their FoupType is set
        /// here.
        /// </summary>
        protected override void InitFoupList()
        {
            base.InitFoupList();

            this.FoupList[0].FoupType = FoupType.Joc;
            this.FoupList[1].FoupType = FoupType.Joc;

            // Builds BufferList after the load ports, which the buffer wafer and slot count
            // properties need before they can be used.
            this.InitBufferList(2);

            BufferList[0].FoupType = FoupType.LL;
            BufferList[1].FoupType = FoupType.LL;
        }

        // bufferSet 只有 46和47， buffer1/Buffer2  so  loadLockCount must be 2
        protected readonly ModuleName[] bufferSet = new ModuleName[]
            { ModuleName.Buffer1, ModuleName.Buffer2 };

        /// <summary>
        /// loadLockCount cannot be larger than the length of bufferSet, because each item takes its
        /// name and station from bufferSet[i]; larger values go past the array.
        /// </summary>
        public void InitBufferList(int loadLockCount)
        {
            this.BufferList = new ObservableCollection<FoupListItem>();

            for (int i = 0; i < loadLockCount; i++)
            {
                // DeviceName and CarrierName both use the module name, for example "Buffer1", and
                // each buffer starts in the Normal carrier mode.
                FoupListItem item = new FoupListItem
                {
                    DeviceName = bufferSet[i].ToString(),
                    CarrierName = bufferSet[i].ToString(),
                    CarrierMode = LoadPortCarrierMode.Normal,
                    Station = bufferSet[i],
                };
                this.BufferList.Add(item);
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour; it only passes the incoming data dictionary on.
        /// </summary>
        protected override void InvokeBeforeUpdateProperty(Dictionary<string, object> data)
        {
            base.InvokeBeforeUpdateProperty(data);
        }
    }
}
