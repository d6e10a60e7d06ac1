using MECF.Framework.Common.Equipment;
using MECF.Framework.UI.Core.View.Common;

namespace Torrozo.Sorter.UI.ViewModel
{
    /// <summary>
    /// Values for the settings page; property names join section and key with an underscore, for
    /// example Robot_RobotSpeed.
    /// </summary>
    public class PageSC2LP : PageSCValue
    {
        #region [Loadport]
        /// <summary>
        /// LoadPort Read RFID超时 单位s
        /// </summary>
        public int LoadPort_TimeLimitReadRFID { get; set; }
        /// <summary>
        /// LoadPort Auto Lock
        /// </summary>
        public bool LoadPort_EnableAutoCarrierIdReadAfterLatch { get; set; }
        /// <summary>
        /// Process Complete 后 Auto UndockCarrier
        /// </summary>
        public bool Process_EnableAutoUndockAfterProcessComplete { get; set; }


        /// <summary>
        /// LP1 Slots的数量 单位根
        /// </summary>
        public int LoadPort_LP1_SlotsNumber { get; set; }

        /// <summary>
        /// LP2 Slots的数量
        /// </summary>
        public int LoadPort_LP2_SlotsNumber { get; set; }

        #endregion

        /// <summary>
        /// RobotSpeed 单位百分比
        /// </summary>
        public int Robot_RobotSpeed { get; set; }
        /// <summary>
        /// 单个机器人动作超时
        /// </summary>
        public int Robot_TimeLimitRobotCommand { get; set; }
        /// <summary>
        /// Robot Home 超时
        /// </summary>
        public int Robot_TimeLimitRobotHome { get; set; }
        /// <summary>
        /// 机器人接片的时间上限 单位s
        /// </summary>
        public int Robot_TimeLimitForPickWafer { get; set; }
        /// <summary>
        /// 机器人放片的时间上限 单位s
        /// </summary>
        public int Robot_TimeLimitForPlaceWafer { get; set; }
        /// <summary>
        /// 机器人换片的时间上限 单位s
        /// </summary>
        public int Robot_TimeLimitForExchangeWafer { get; set; }

        /// <summary>
        /// Enables blade 1 of the robot.
        /// </summary>
        public bool Robot_Blade1Enable { get; set; }

        /// <summary>
        /// Enables blade 2 of the robot.
        /// </summary>
        public bool Robot_Blade2Enable { get; set; }

        /// <summary>
        /// Lets blade 1 take part in dual-blade transfers.
        /// </summary>
        public bool Robot_DualBlade1TransferEnable { get; set; }

        /// <summary>
        /// 发送Cycle指令
        /// </summary>
        public bool Process_CycleEnable { get; set; }

        /// <summary>
        /// Cycle的Loop次数
        /// </summary>
        public int Process_CycleCount { get; set; }
        /// <summary>
        /// 完成Cycle后回Cassette
        /// </summary>
        public bool Process_CycleEnableAutoUnload { get; set; }
        /// <summary>
        /// 工艺完成后立即运片
        /// </summary>
        public bool Process_TransferStopImmediately { get; set; }
        /// <summary>
        /// Process换手 sequece3（没有swap）
        /// </summary>
        public bool Process_CycleSwapHand { get; set; }

        /// <summary>
        /// Source
        /// </summary>
        public string Process_CycleSource { get; set; }
        /// <summary>
        /// Destination
        /// </summary>
        public string Process_CycleDestination { get; set; }

        /// <summary>
        /// default FFU Speed
        /// </summary>
        public int System_FFUSpeedSet { get; set; }

        /// <summary>
        /// Stop Ionizer After Working
        /// </summary>
        public bool System_StopIonizerWorkingEnable { get; set; }
    }
}
