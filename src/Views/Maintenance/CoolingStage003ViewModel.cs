/*
 * Collects live values for four stations (two cooling buffers and two aligners) and turns them
 * into four matching data objects plus shared move commands. Each station's disable flag, its
 * 3Inch, 4Inch, 6Inch and Lift feedback and set points, and two wafer-size strings arrive on flat
 * properties through Subscription keys. When InvokeAfterUpdateProperty runs, it copies the flat
 * properties into the matching CoolingStage003Data object and then raises that object's change
 * notification. All four objects share the same eight move commands. Each command builds an
 * operation name from the string parameter it receives and sends it through the invoke client.
 */
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.ViewModel;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.OperationCenter;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using Torrozo.Sorter.Common;
using Torrozo.Core.WCF;

namespace EfemUI.Views.Maintenance
{
    /// <summary>
    /// Snapshot of one station, filled by CoolingStage003ViewModel. Its members are plain
    /// auto-properties that raise no change event, so new values are announced only when the owner
    /// calls InvokePropertyChanged after filling them.
    /// </summary>
    public class CoolingStage003Data : NotifiableItem
    {
        /// <summary>
        /// Set once in the owner's constructor to the station's key prefix, for example
        /// CoolingBuffer1. Nothing shown here changes it afterwards.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Holds the negation of the station's System.*Disable subscription, so it is true when
        /// that flag is false.
        /// </summary>
        public bool Disable { get; set; }

        /// <summary>
        /// Feedback and set point values are kept as the strings received from the subscriptions.
        /// Nothing in this file parses them or compares them.
        /// </summary>
        public string Feedback3 { get; set; }
        public string SetPoint3 { get; set; }
        public string Feedback4 { get; set; }
        public string SetPoint4 { get; set; }
        public string Feedback6 { get; set; }
        public string SetPoint6 { get; set; }
        public string FeedbackLift { get; set; }
        public string SetPointLift { get; set; }
        /// <summary>
        /// Copied from the station's WaferSizeByWafer and WaferSizeBySetPoint keys.
        /// </summary>
        public string WaferSizeByWafer { get; set; }
        public string WaferSizeBySetPoint { get; set; }
        /// <summary>
        /// Every station receives the same eight command instances. A station is told apart only by
        /// the string parameter the command is executed with.
        /// </summary>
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
    /// Holds two layers of state: flat properties bound to subscription keys, and four
    /// CoolingStage003Data objects that are rebuilt from those properties on every update.
    /// </summary>
    public class CoolingStage003ViewModel : UIViewModelBase
    {
        /// <summary>
        /// True only while IsOnlineMode is false. It has no backing field and raises no
        /// notification of its own, so it reads IsOnlineMode at the moment it is asked.
        /// </summary>
        public bool EnablePageControl
        {
            get
            {
                return !IsOnlineMode;
            }
        }

        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }

        #region CoolingBuffer1

        /// <summary>
        /// Each station follows the same key pattern: System.&lt;Device&gt;Disable for its flag and
        /// &lt;Device&gt;.&lt;Device&gt;.&lt;Value&gt; for its readings. The move methods build the
        /// same &lt;Device&gt;.&lt;Device&gt;. prefix for their operations.
        /// </summary>
        [Subscription("System.CoolingBuffer1Disable")]
        public bool Buffer1Disable { get; set; }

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
        #region Alignner1
        /// <summary>
        /// Despite the Buffer3 prefix, these properties read the Aligner1 keys. They feed
        /// Buffer3Data, whose DeviceName is Aligner1.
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
        #region Alignner2
        /// <summary>
        /// In the same way, Buffer4 reads the Aligner2 keys and feeds Buffer4Data.
        /// </summary>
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
        /// Created once in the constructor and only changed in place afterwards, so any reference
        /// to these instances stays the same across updates.
        /// </summary>
        public CoolingStage003Data Buffer1Data { get; set; }
        public CoolingStage003Data Buffer2Data { get; set; }
        public CoolingStage003Data Buffer3Data { get; set; }
        public CoolingStage003Data Buffer4Data { get; set; }

        /// <summary>
        /// One instance of each command, handed to all four data objects, so a single handler
        /// serves every station.
        /// </summary>
        public ICommand MoveUp3 { get; set; }
        public ICommand MoveUp4 { get; set; }
        public ICommand MoveUp6 { get; set; }
        public ICommand MoveUpLift { get; set; }

        public ICommand MoveDown3 { get; set; }
        public ICommand MoveDown4 { get; set; }
        public ICommand MoveDown6 { get; set; }
        public ICommand MoveDownLift { get; set; }

        public CoolingStage003ViewModel() : base("LoadPort")
        {
            // The commands and the four data objects must exist before InvokeAfterUpdateProperty
            // runs, because it dereferences Buffer1Data to Buffer4Data and copies these commands.
            MoveUp3 = new DelegateCommand<string>(PerformMoveUp3);
            MoveUp4 = new DelegateCommand<string>(PerformMoveUp4);
            MoveUp6 = new DelegateCommand<string>(PerformMoveUp6);
            MoveUpLift = new DelegateCommand<string>(PerformMoveUpLift); 
            MoveDown3 = new DelegateCommand<string>(PerformMoveDown3);
            MoveDown4 = new DelegateCommand<string>(PerformMoveDown4);
            MoveDown6 = new DelegateCommand<string>(PerformMoveDown6);
            MoveDownLift = new DelegateCommand<string>(PerformMoveDownLift);

            // These DeviceName values match the key prefixes above; for example, CoolingBuffer1
            // pairs with CoolingBuffer1.CoolingBuffer1.Feedback3Inch.
            Buffer1Data = new CoolingStage003Data() { DeviceName = "CoolingBuffer1"}; 
            Buffer2Data = new CoolingStage003Data() { DeviceName = "CoolingBuffer2" };
            Buffer3Data = new CoolingStage003Data() { DeviceName = "Aligner1" };
            Buffer4Data = new CoolingStage003Data() { DeviceName = "Aligner2" };
        }

        /// <summary>
        /// The operation name is the device name twice plus the action: the parameter Aligner2
        /// sends Aligner2.Aligner2.MoveDownLift. A null parameter concatenates as empty and gives
        /// ..MoveDownLift.
        /// </summary>
        private void PerformMoveDownLift(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveDownLift");
        }

        /// <summary>
        /// CoolingBuffer2, for example, becomes CoolingBuffer2.CoolingBuffer2.MoveDown6.
        /// </summary>
        private void PerformMoveDown6(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveDown6");
        }

        /// <summary>
        /// Same construction as the other move methods, ending in MoveDown4.
        /// </summary>
        private void PerformMoveDown4(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveDown4");
        }

        /// <summary>
        /// Aligner1, for example, becomes Aligner1.Aligner1.MoveDown3.
        /// </summary>
        private void PerformMoveDown3(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveDown3");
        }

        /// <summary>
        /// Same construction as the other move methods, ending in MoveUpLift.
        /// </summary>
        private void PerformMoveUpLift(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveUpLift");
        }

        /// <summary>
        /// CoolingBuffer1, for example, becomes CoolingBuffer1.CoolingBuffer1.MoveUp6.
        /// </summary>
        private void PerformMoveUp6(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveUp6");
        }

        /// <summary>
        /// Same construction as the other move methods, ending in MoveUp4.
        /// </summary>
        private void PerformMoveUp4(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveUp4");
        }

        /// <summary>
        /// Aligner2, for example, becomes Aligner2.Aligner2.MoveUp3.
        /// </summary>
        private void PerformMoveUp3(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation(deviceName + "." + deviceName + ".MoveUp3");
        }

        /// <summary>
        /// Rebuilds all four data objects from the flat properties every time it runs, whatever
        /// keys the dictionary held. The dictionary itself is only passed on to the base.
        /// </summary>
        protected override void InvokeAfterUpdateProperty(Dictionary<string, object> data)
        {
            // The base call comes first, so the copies below read the flat properties as they
            // stand after it returns.
            base.InvokeAfterUpdateProperty(data);

            // The flag is inverted here: when Buffer1Disable is false, Buffer1Data.Disable becomes
            // true.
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
            Buffer1Data.WaferSizeBySetPoint =   Buffer1WaferSizeBySetPoint;
            // The same shared command instances are assigned again on every update; this method is
            // the only place that sets them on the data objects.
            Buffer1Data.MoveUp3 = MoveUp3;
            Buffer1Data.MoveDown3 =MoveDown3;
            Buffer1Data.MoveUp4 = MoveUp4;
            Buffer1Data.MoveDown4 = MoveDown4;
            Buffer1Data.MoveUp6 = MoveUp6;
            Buffer1Data.MoveDown6 = MoveDown6;
            Buffer1Data.MoveUpLift = MoveUpLift;
            Buffer1Data.MoveDownLift = MoveDownLift;

            // Second station: the same copy as above, drawn from the CoolingBuffer2 subscriptions.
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

            // Third station: the copy is drawn from the Aligner1 subscriptions stored on the
            // Buffer3 properties.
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

            // Fourth station: the copy is drawn from the Aligner2 subscriptions stored on the
            // Buffer4 properties.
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

            // These calls come only after every field is set. Because the setters above raise
            // nothing themselves, the copied values would not be announced without them.
            Buffer1Data.InvokePropertyChanged();
            Buffer2Data.InvokePropertyChanged();
            Buffer3Data.InvokePropertyChanged();
            Buffer4Data.InvokePropertyChanged();

        }

    }
}
