/*
 * Backs the robot maintenance page. The constructor builds each command through Send, passing an
 * action name and a lambda that gathers one group of input properties. The lambda runs only when
 * the command executes, so each command sends whatever its inputs hold at that moment: strings as
 * typed or chosen, or null for fields the operator never touched. RobotState and IsOnlineMode are
 * marked for subscription by their keys, and EnablePageControl is worked out from IsOnlineMode
 * each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MECF.Framework.Common.OperationCenter;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Core.Utilities;

namespace Torrozo.Sorter.UI.ViewModel.Maintenance
{
    /// <summary>
    /// The robot maintenance page: one property per input of RobotView, the items of its combo
    /// boxes, and one command per group of inputs that sends Robot.&lt;Action&gt; with the group's
    /// values. The inputs are left out of the change notices so that a poll never resets them.
    /// </summary>
    public class RobotViewModel : UIViewModelBase
    {
        public RobotViewModel() : base("RobotViewModel")
        {
            // The array order is the order in which the operation receives its arguments. For
            // example, Move sends base type, speed type, lower arm, upper arm, rotation and Z, so
            // reordering an array here changes what each value is taken as.
            MoveCommand = Send("Move", () => new object[] { MoveBaseType, MoveSpeedType, LowArmDistance, UpperArmDistance, RotateDegree, ZDistance });
            SetBankCommand = Send("SetBank", () => new object[] { BankNo, CassetteNo, SlotNo });
            SetADataCommand = Send("SetAData", () => new object[] { ADataNo, ADataSetValue });
            SetExtParaCommand = Send("SetExtPara", () => new object[] { ExtParaNo, ExtParaSetValue });
            SetPositionCommand = Send("SetPosition", () => new object[] { PosNo, SetValueX, SetValueY, SetValueZ, SetValueW });
            GripCommand = Send("Grip", () => new object[] { GripHand });
            PickCommand = Send("Pick", () => new object[] { PickTarget, PickSlot, PickHand });
            PlaceCommand = Send("Place", () => new object[] { PlaceTarget, PlaceSlot, PlaceHand });
            // Swap sends a single hand, SwapPickHand, while Pick and Place send their own hand
            // choices.
            SwapCommand = Send("Swap", () => new object[] { SwapTarget, SwapSlot, SwapPickHand });
            RoutineCommand = Send("Routine", () => new object[] { RoutineSelection });
            CompoundCommandCommand = Send("CompoundCommand", () => new object[] { CompoundCommandNo, CompoundCommandSet });
            SetSpeedCommand = Send("SetSpeed", () => new object[] { ABWSpeed, ZSpeed });
            // Sends eight values in this order: first slot position, top slot position, number of
            // slots, minimum detect width, maximum detect width, gate width, stop position and
            // speed.
            SetMappingCommand = Send("SetMapping", () => new object[] { MappingFirstSlotPosition, MappingTopSlotPosition, MappingSlotsNumber,
                MappingMinDetectWidth, MappingMaxDetectWidth, MappingGateWidth, MappingStopPosition, MappingSpeed });
        }

        /// <summary>
        /// Marked to take the value of the key "Robot.State".
        /// </summary>
        [Subscription("Robot.State")]
        public string RobotState { get; set; }

        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }

        /// <summary>
        /// The robot can be driven by hand only while the system is offline.
        /// </summary>
        public bool EnablePageControl => !IsOnlineMode;

        public List<string> MoveBaseTypes { get; } = new List<string> { "Absolute", "Relative" };
        public List<string> SpeedTypes { get; } = new List<string> { "Low", "Middle", "High" };
        public List<string> Hands { get; } = new List<string> { "Blade1", "Blade2" };
        /// <summary>
        /// The chosen name is sent as the string it is here, for example "LP1" as the first Pick
        /// argument.
        /// </summary>
        public List<string> Targets { get; } = new List<string> { "LP1", "LP2", "Aligner1", "Aligner2", "CoolingBuffer1", "CoolingBuffer2", "Buffer1", "Buffer2" };
        /// <summary>
        /// "1" to "25" as strings, to match the string slot inputs these items fill.
        /// </summary>
        public List<string> Slots { get; } = Enumerable.Range(1, 25).Select(i => i.ToString()).ToList();
        public List<string> Routines { get; } = new List<string> { "Home", "Init" };

        /// <summary>
        /// No input is parsed or checked on this side; each value travels as its string, or as null
        /// if the field was never set.
        /// </summary>
        [IgnorePropertyChange]
        public string MoveBaseType { get; set; }
        [IgnorePropertyChange]
        public string MoveSpeedType { get; set; }
        [IgnorePropertyChange]
        public string LowArmDistance { get; set; }
        [IgnorePropertyChange]
        public string UpperArmDistance { get; set; }
        [IgnorePropertyChange]
        public string RotateDegree { get; set; }
        [IgnorePropertyChange]
        public string ZDistance { get; set; }

        [IgnorePropertyChange]
        public string BankNo { get; set; }
        [IgnorePropertyChange]
        public string CassetteNo { get; set; }
        [IgnorePropertyChange]
        public string SlotNo { get; set; }

        [IgnorePropertyChange]
        public string ADataNo { get; set; }
        [IgnorePropertyChange]
        public string ADataSetValue { get; set; }

        [IgnorePropertyChange]
        public string ExtParaNo { get; set; }
        [IgnorePropertyChange]
        public string ExtParaSetValue { get; set; }

        [IgnorePropertyChange]
        public string PosNo { get; set; }
        [IgnorePropertyChange]
        public string SetValueX { get; set; }
        [IgnorePropertyChange]
        public string SetValueY { get; set; }
        [IgnorePropertyChange]
        public string SetValueZ { get; set; }
        [IgnorePropertyChange]
        public string SetValueW { get; set; }

        [IgnorePropertyChange]
        public string GripHand { get; set; }

        [IgnorePropertyChange]
        public string PickTarget { get; set; }
        [IgnorePropertyChange]
        public string PickSlot { get; set; }
        [IgnorePropertyChange]
        public string PickHand { get; set; }

        [IgnorePropertyChange]
        public string PlaceTarget { get; set; }
        [IgnorePropertyChange]
        public string PlaceSlot { get; set; }
        [IgnorePropertyChange]
        public string PlaceHand { get; set; }

        [IgnorePropertyChange]
        public string SwapTarget { get; set; }
        [IgnorePropertyChange]
        public string SwapSlot { get; set; }
        [IgnorePropertyChange]
        public string SwapPickHand { get; set; }

        [IgnorePropertyChange]
        public string RoutineSelection { get; set; }

        [IgnorePropertyChange]
        public string CompoundCommandNo { get; set; }
        [IgnorePropertyChange]
        public string CompoundCommandSet { get; set; }

        [IgnorePropertyChange]
        public string ABWSpeed { get; set; }
        [IgnorePropertyChange]
        public string ZSpeed { get; set; }

        [IgnorePropertyChange]
        public string MappingFirstSlotPosition { get; set; }
        [IgnorePropertyChange]
        public string MappingTopSlotPosition { get; set; }
        [IgnorePropertyChange]
        public string MappingSlotsNumber { get; set; }
        [IgnorePropertyChange]
        public string MappingMinDetectWidth { get; set; }
        [IgnorePropertyChange]
        public string MappingMaxDetectWidth { get; set; }
        [IgnorePropertyChange]
        public string MappingGateWidth { get; set; }
        [IgnorePropertyChange]
        public string MappingStopPosition { get; set; }
        [IgnorePropertyChange]
        public string MappingSpeed { get; set; }

        /// <summary>
        /// Built once in the constructor and never replaced.
        /// </summary>
        public ICommand MoveCommand { get; }
        public ICommand SetBankCommand { get; }
        public ICommand SetADataCommand { get; }
        public ICommand SetExtParaCommand { get; }
        public ICommand SetPositionCommand { get; }
        public ICommand GripCommand { get; }
        public ICommand PickCommand { get; }
        public ICommand PlaceCommand { get; }
        public ICommand SwapCommand { get; }
        public ICommand RoutineCommand { get; }
        public ICommand CompoundCommandCommand { get; }
        public ICommand SetSpeedCommand { get; }
        public ICommand SetMappingCommand { get; }

        /// <summary>
        /// A command that sends Robot.action with the values read when it runs.
        /// </summary>
        private static ICommand Send(string action, Func<object[]> values)
        {
            return new DelegateCommand<object>(p => Singleton<InvokeClient>.Instance.Service.DoOperation("Robot." + action, values()));
        }
    }

    /// <summary>
    /// The view model RobotView creates; RobotViewModel holds the whole page.
    /// </summary>
    public class RobotViewModel2 : RobotViewModel
    {
    }
}
