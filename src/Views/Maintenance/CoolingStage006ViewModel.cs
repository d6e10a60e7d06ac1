/*
 * Builds the maintenance page model for four stage devices: two cooling buffers and two aligners.
 * Subscribed properties receive each device's feedback, set points, wafer sizes and a system
 * disable flag. After each update, the override copies these values into one data object per
 * device and then raises change notification on all four. Eight commands are shared by every
 * device and turn a button press into a named operation call. Each command takes the device name
 * as its parameter, so one command instance serves all four rows. The constructor creates the data
 * objects, so they exist before any update writes to them.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Torrozo.Core.RT.Log;
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.ViewModel;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.OperationCenter;

namespace EfemUI.Views.Maintenance
{
    /// <summary>
    /// One device row: text feedback and set points for the 3, 4 and 6 inch positions and the lift,
    /// the two wafer size readings, and up/down commands for each position.
    /// </summary>
    public class CoolingStage006Data : NotifiableItem
    {
        public string DeviceName { get; set; }

        public bool Disable { get; set; }

        public string Feedback3 { get; set; }
        public string SetPoint3 { get; set; }

        public string Feedback4 { get; set; }
        public string SetPoint4 { get; set; }
        public string Feedback6 { get; set; }
        public string SetPoint6 { get; set; }
        public string FeedbackLift { get; set; }
        public string SetPointLift { get; set; }

        public string WaferSizeByWafer { get; set; }
        public string WaferSizeBySetPoint { get; set; }

        public ICommand MoveUp3 { get; set; }
        public ICommand MoveDown3 { get; set; }

        public ICommand MoveUp4 { get; set; }
        public ICommand MoveDown4 { get; set; }

        public ICommand MoveUp6 { get; set; }
        public ICommand MoveDown6 { get; set; }
        public ICommand MoveUpLift { get; set; }
        public ICommand MoveDownLift { get; set; }
    }


    /// <summary>
    /// Mirrors published device data into four row objects and sends move operations named after
    /// the device a row belongs to.
    /// </summary>
    public class CoolingStage006ViewModel : UIViewModelBase
    {
        /// <summary>
        /// True only while IsOnlineMode is false; the getter reads IsOnlineMode again on every
        /// access.
        /// </summary>
        public bool EnablePageControl
        {
            get { return !IsOnlineMode; }
        }

        /// <summary>
        /// Each Subscription key names the published item that the property mirrors;
        /// InvokeAfterUpdateProperty reads these properties after its base call.
        /// </summary>
        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }

        #region COOLINGBUFFER1

        [Subscription("System.CoolingBuffer1Disable")]
        public bool Buffer1Disable { get; set; }

        /// <summary>
        /// Feedback and set point values are kept as strings and passed through unchanged, so the
        /// view shows them exactly as they arrive.
        /// </summary>
        [Subscription("CoolingBuffer1.CoolingBuffer1.Feedback3Inch")]
        public string Buffer1Feedback3Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.Feedback4Inch")]
        public string Buffer1Feedback4Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.Feedback6Inch")]
        public string Buffer1Feedback6Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.FeedbackLift")]
        public string Buffer1FeedbackLift { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPoint3Inch")]
        public string Buffer1SetPoint3Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPoint4Inch")]
        public string Buffer1SetPoint4Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPoint6Inch")]
        public string Buffer1SetPoint6Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPointLift")]
        public string Buffer1SetPointLift { get; set; }

        /// <summary>
        /// Both wafer size readings are copied side by side into the row, letting the view compare
        /// the size reported by the wafer with the size taken from the set point.
        /// </summary>
        [Subscription("CoolingBuffer1.CoolingBuffer1.WaferSizeByWafer")]
        public string Buffer1WaferSizeByWafer { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.WaferSizeBySetPoint")]
        public string Buffer1WaferSizeBySetPoint { get; set; }

        #endregion

        #region CoolingBuffer2

        [Subscription("System.CoolingBuffer2Disable")]
        public bool Buffer2Disable { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.Feedback3Inch")]
        public string Buffer2Feedback3Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.Feedback4Inch")]
        public string Buffer2Feedback4Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.Feedback6Inch")]
        public string Buffer2Feedback6Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.FeedbackLift")]
        public string Buffer2FeedbackLift { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPoint3Inch")]
        public string Buffer2SetPoint3Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPoint4Inch")]
        public string Buffer2SetPoint4Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPoint6Inch")]
        public string Buffer2SetPoint6Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPointLift")]
        public string Buffer2SetPointLift { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.WaferSizeByWafer")]
        public string Buffer2WaferSizeByWafer { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.WaferSizeBySetPoint")]
        public string Buffer2WaferSizeBySetPoint { get; set; }

        #endregion

        #region CoolingBuffer3

        /// <summary>
        /// The third and fourth groups read Aligner1 and Aligner2 keys, which match the DeviceName
        /// values given to Buffer3Data and Buffer4Data.
        /// </summary>
        [Subscription("System.Aligner1Disable")]
        public bool Buffer3Disable { get; set; }

        [Subscription("Aligner1.Aligner1.Feedback3Inch")]
        public string Buffer3Feedback3Inch { get; set; }

        [Subscription("Aligner1.Aligner1.Feedback4Inch")]
        public string Buffer3Feedback4Inch { get; set; }

        [Subscription("Aligner1.Aligner1.Feedback6Inch")]
        public string Buffer3Feedback6Inch { get; set; }
        
        [Subscription("Aligner1.Aligner1.FeedbackLift")]
        public string Buffer3FeedbackLift { get; set; }

        [Subscription("Aligner1.Aligner1.SetPoint3Inch")]
        public string Buffer3SetPoint3Inch { get; set; }

        [Subscription("Aligner1.Aligner1.SetPoint4Inch")]
        public string Buffer3SetPoint4Inch { get; set; }

        [Subscription("Aligner1.Aligner1.SetPoint6Inch")]
        public string Buffer3SetPoint6Inch { get; set; }

        [Subscription("Aligner1.Aligner1.SetPointLift")]
        public string Buffer3SetPointLift { get; set; }

        [Subscription("Aligner1.Aligner1.WaferSizeByWafer")]
        public string Buffer3WaferSizeByWafer { get; set; }

        [Subscription("Aligner1.Aligner1.WaferSizeBySetPoint")]
        public string Buffer3WaferSizeBySetPoint { get; set; }

        #endregion

        #region CoolingBuffer4

        [Subscription("System.Aligner2Disable")]
        public bool Buffer4Disable { get; set; }

        [Subscription("Aligner2.Aligner2.Feedback3Inch")]
        public string Buffer4Feedback3Inch { get; set; }

        [Subscription("Aligner2.Aligner2.Feedback4Inch")]
        public string Buffer4Feedback4Inch { get; set; }

        [Subscription("Aligner2.Aligner2.Feedback6Inch")]
        public string Buffer4Feedback6Inch { get; set; }

        [Subscription("Aligner2.Aligner2.FeedbackLift")]
        public string Buffer4FeedbackLift { get; set; }

        [Subscription("Aligner2.Aligner2.SetPoint3Inch")]
        public string Buffer4SetPoint3Inch { get; set; }

        [Subscription("Aligner2.Aligner2.SetPoint4Inch")]
        public string Buffer4SetPoint4Inch { get; set; }

        [Subscription("Aligner2.Aligner2.SetPoint6Inch")]
        public string Buffer4SetPoint6Inch { get; set; }

        [Subscription("Aligner2.Aligner2.SetPointLift")]
        public string Buffer4SetPointLift { get; set; }

        [Subscription("Aligner2.Aligner2.WaferSizeByWafer")]
        public string Buffer4WaferSizeByWafer { get; set; }

        [Subscription("Aligner2.Aligner2.WaferSizeBySetPoint")]
        public string Buffer4WaferSizeBySetPoint { get; set; }

        #endregion

        /// <summary>
        /// One row object per device, created once in the constructor and refilled on every update,
        /// so bindings keep the same instance while its fields change.
        /// </summary>
        public CoolingStage003Data Buffer1Data { get; set; }
        public CoolingStage003Data Buffer2Data { get; set; }
        public CoolingStage003Data Buffer3Data { get; set; }
        public CoolingStage003Data Buffer4Data { get; set; }

        /// <summary>
        /// Each command is shared by all four rows; the string parameter passed at execution picks
        /// which device receives the operation.
        /// </summary>
        public ICommand MoveUp3 { get; set; }
        public ICommand MoveUp4 { get; set; }
        public ICommand MoveUp6 { get; set; }
        public ICommand MoveUpLift { get; set; }
        public ICommand MoveDown3 { get; set; }
        public ICommand MoveDown4 { get; set; }
        public ICommand MoveDown6 { get; set; }
        public ICommand MoveDownLift { get; set; }

        /// <summary>
        /// Commands are created before the rows, and the rows before any update, because
        /// InvokeAfterUpdateProperty dereferences all of them.
        /// </summary>
        public CoolingStage006ViewModel() : base("LoadPort")
        {
            MoveUp3 = new DelegateCommand<string>(PerformMoveUp3);
            MoveUp4 = new DelegateCommand<string>(PerformMoveUp4);
            MoveUp6 = new DelegateCommand<string>(PerformMoveUp6);
            MoveUpLift = new DelegateCommand<string>(PerformMoveUpLift);

            MoveDown3 = new DelegateCommand<string>(PerformMoveDown3);
            MoveDown4 = new DelegateCommand<string>(PerformMoveDown4);
            MoveDown6 = new DelegateCommand<string>(PerformMoveDown6);
            MoveDownLift = new DelegateCommand<string>(PerformMoveDownLift);

            // Each DeviceName equals the prefix of that device's subscription keys, e.g.
            // CoolingBuffer1 for CoolingBuffer1.CoolingBuffer1.Feedback3Inch.
            Buffer1Data = new CoolingStage003Data()
            {
                DeviceName = "CoolingBuffer1"
            };

            Buffer2Data = new CoolingStage003Data()
            {
                DeviceName = "CoolingBuffer2"
            };

            Buffer3Data = new CoolingStage003Data()
            {
                DeviceName = "Aligner1"
            };

            Buffer4Data = new CoolingStage003Data()
            {
                DeviceName = "Aligner2"
            };
        }


        /// <summary>
        /// Repeats the device name twice to form the operation path, e.g. "Aligner1" gives
        /// "Aligner1.Aligner1.MoveDownLift", then hands it to DoOperation; no result is read here.
        /// </summary>
        private void PerformMoveDownLift(string deviceName)
        {
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveDownLift", deviceName));
        }

        /// <summary>
        /// Same pattern as the lift move, with MoveDown6 as the final segment; only the operation
        /// name differs among all eight handlers.
        /// </summary>
        private void PerformMoveDown6(string deviceName)
        {
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveDown6", deviceName));
        }

        private void PerformMoveDown4(string deviceName)
        {
           InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveDown4", deviceName));
        }

        private void PerformMoveDown3(string deviceName)
        {
            // With "CoolingBuffer2" this sends "CoolingBuffer2.CoolingBuffer2.MoveDown3".
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveDown3", deviceName));
        }

        private void PerformMoveUpLift(string deviceName)
        {
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveUpLift", deviceName));
        }

        private void PerformMoveUp6(string deviceName)
        {
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveUp6", deviceName));
        }

        private void PerformMoveUp4(string deviceName)
        {
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveUp4", deviceName));
        }

        private void PerformMoveUp3(string deviceName)
        {
            // With "CoolingBuffer1" this sends "CoolingBuffer1.CoolingBuffer1.MoveUp3".
            InvokeClient.Instance.Service.DoOperation(string.Format("{0}.{0}.MoveUp3", deviceName));
        }


        /// <summary>
        /// Calls the base update first, then copies each device's values into its row object in
        /// four identical blocks, and notifies the rows only at the end.
        /// </summary>
        protected override void InvokeAfterUpdateProperty(Dictionary<string, object> data)
        {
            base.InvokeAfterUpdateProperty(data);

            #region CoolingDataUpdate

            // Disable gets the negated flag: a subscribed Buffer1Disable of false makes Disable
            // true, and a value of true makes it false.
            Buffer1Data.Disable = !Buffer1Disable;

            Buffer1Data.Feedback3 = Buffer1Feedback3Inch;
            Buffer1Data.Feedback4 = Buffer1Feedback4Inch;
            Buffer1Data.Feedback6 = Buffer1Feedback6Inch;
            Buffer1Data.FeedbackLift = Buffer1FeedbackLift;

            Buffer1Data.SetPoint3 = Buffer1SetPoint3Inch;
            Buffer1Data.SetPoint4 = Buffer1SetPoint4Inch;
            Buffer1Data.SetPoint6 = Buffer1SetPoint6Inch;
            Buffer1Data.SetPointLift = Buffer1SetPointLift;

            Buffer1Data.WaferSizeByWafer = Buffer1WaferSizeByWafer;
            Buffer1Data.WaferSizeBySetPoint = Buffer1WaferSizeBySetPoint;


            // The same command instances are written on every update; they never change after the
            // constructor, so every row always holds the shared commands.
            Buffer1Data.MoveUp3 = MoveUp3;
            Buffer1Data.MoveDown3 = MoveDown3;

            Buffer1Data.MoveUp4 = MoveUp4;
            Buffer1Data.MoveDown4 = MoveDown4;

            Buffer1Data.MoveUp6 = MoveUp6;
            Buffer1Data.MoveDown6 = MoveDown6;

            Buffer1Data.MoveUpLift = MoveUpLift;
            Buffer1Data.MoveDownLift = MoveDownLift;
            

            #endregion

            #region COOLING BUFFER2

            // Same copy as for the first buffer, reading the CoolingBuffer2 subscriptions.
            Buffer2Data.Disable = !Buffer2Disable;

            Buffer2Data.Feedback3 = Buffer2Feedback3Inch;
            Buffer2Data.Feedback4 = Buffer2Feedback4Inch;
            Buffer2Data.Feedback6 = Buffer2Feedback6Inch;
            Buffer2Data.FeedbackLift = Buffer2FeedbackLift;

            Buffer2Data.SetPoint3 = Buffer2SetPoint3Inch;
            Buffer2Data.SetPoint4 = Buffer2SetPoint4Inch;
            Buffer2Data.SetPoint6 = Buffer2SetPoint6Inch;
            Buffer2Data.SetPointLift = Buffer2SetPointLift;

            Buffer2Data.WaferSizeByWafer = Buffer2WaferSizeByWafer;
            Buffer2Data.WaferSizeBySetPoint = Buffer2WaferSizeBySetPoint;


            Buffer2Data.MoveUp3 = MoveUp3;
            Buffer2Data.MoveDown3 = MoveDown3;

            Buffer2Data.MoveUp4 = MoveUp4;
            Buffer2Data.MoveDown4 = MoveDown4;

            Buffer2Data.MoveUp6 = MoveUp6;
            Buffer2Data.MoveDown6 = MoveDown6;

            Buffer2Data.MoveUpLift = MoveUpLift;
            Buffer2Data.MoveDownLift = MoveDownLift;

            #endregion


            #region COOLING BUFFER3
            // Row three takes its values from the Aligner1 subscriptions, with the disable flag
            // negated the same way.
            Buffer3Data.Disable = !Buffer3Disable;

            Buffer3Data.Feedback3 = Buffer3Feedback3Inch;
            Buffer3Data.Feedback4 = Buffer3Feedback4Inch;
            Buffer3Data.Feedback6 = Buffer3Feedback6Inch;
            Buffer3Data.FeedbackLift = Buffer3FeedbackLift;

            Buffer3Data.SetPoint3 = Buffer3SetPoint3Inch;
            Buffer3Data.SetPoint4 = Buffer3SetPoint4Inch;
            Buffer3Data.SetPoint6 = Buffer3SetPoint6Inch;
            Buffer3Data.SetPointLift = Buffer3SetPointLift;

            Buffer3Data.WaferSizeByWafer = Buffer3WaferSizeByWafer;
            Buffer3Data.WaferSizeBySetPoint = Buffer3WaferSizeBySetPoint;


            Buffer3Data.MoveUp3 = MoveUp3;
            Buffer3Data.MoveDown3 = MoveDown3;

            Buffer3Data.MoveUp4 = MoveUp4;
            Buffer3Data.MoveDown4 = MoveDown4;

            Buffer3Data.MoveUp6 = MoveUp6;
            Buffer3Data.MoveDown6 = MoveDown6;

            Buffer3Data.MoveUpLift = MoveUpLift;
            Buffer3Data.MoveDownLift = MoveDownLift;

            #endregion


            #region COOLING BUFFER4
            // Row four takes its values from the Aligner2 subscriptions, with the disable flag
            // negated the same way.
            Buffer4Data.Disable = !Buffer4Disable;

            Buffer4Data.Feedback3 = Buffer4Feedback3Inch;
            Buffer4Data.Feedback4 = Buffer4Feedback4Inch;
            Buffer4Data.Feedback6 = Buffer4Feedback6Inch;
            Buffer4Data.FeedbackLift = Buffer4FeedbackLift;

            Buffer4Data.SetPoint3 = Buffer4SetPoint3Inch;
            Buffer4Data.SetPoint4 = Buffer4SetPoint4Inch;
            Buffer4Data.SetPoint6 = Buffer4SetPoint6Inch;
            Buffer4Data.SetPointLift = Buffer4SetPointLift;

            Buffer4Data.WaferSizeByWafer = Buffer4WaferSizeByWafer;
            Buffer4Data.WaferSizeBySetPoint = Buffer4WaferSizeBySetPoint;


            Buffer4Data.MoveUp3 = MoveUp3;
            Buffer4Data.MoveDown3 = MoveDown3;

            Buffer4Data.MoveUp4 = MoveUp4;
            Buffer4Data.MoveDown4 = MoveDown4;

            Buffer4Data.MoveUp6 = MoveUp6;
            Buffer4Data.MoveDown6 = MoveDown6;

            Buffer4Data.MoveUpLift = MoveUpLift;
            Buffer4Data.MoveDownLift = MoveDownLift;

            #endregion
            // The rows use plain auto-properties, so bindings pick up the new values only through
            // these calls, which run after all four rows are fully written.
            Buffer1Data.InvokePropertyChanged();
            Buffer2Data.InvokePropertyChanged();
            Buffer3Data.InvokePropertyChanged();
            Buffer4Data.InvokePropertyChanged();
        }
    }
}
