/*
 * Shows four stages, the two cooling buffers and the two aligners, on one maintenance page and
 * sends their move commands. Each stage's subscribed values arrive as flat properties, one per
 * data key. After each update, InvokeAfterUpdateProperty copies them into the four
 * CoolingStageData objects that the view binds to, then raises change notification on each object.
 * Six commands are shared by all four stages. Each command takes a string device name and builds
 * an operation name of the form "{name}.{name}.Move…", which it sends through InvokeClient.
 */
using Torrozo.Core.UI.MVVM;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;
using Torrozo.Sorter.UI.ViewModel;
using EfemUI.Views.Maintenance;
using MECF.Framework.Common.OperationCenter;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Input;

namespace EfemUI.Views.Maintenance
{
    public class CoolingStageViewModel : UIViewModelBase
    {
        /// <summary>
        /// Derived from IsOnlineMode on every read, so page controls are enabled only while the
        /// system is not online.
        /// </summary>
        public bool EnablePageControl => !IsOnlineMode;

        [Subscription("System.IsOnlineMode")]
        public bool IsOnlineMode { get; set; }

        /// <summary>
        /// Each stage has a disable flag under a "System." key plus eight string values under
        /// "{device}.{device}." keys, matching the layout of the operation names sent by the
        /// commands.
        /// </summary>
        [Subscription("System.CoolingBuffer1Disable")]
        public bool Buffer1Disable { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.Feedback3Inch")]
        public string Buffer1Feedback3Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.Feedback4Inch")]
        public string Buffer1Feedback4Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.FeedbackLift")]
        public string Buffer1FeedbackLift { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPoint3Inch")]
        public string Buffer1SetPoint3Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPoint4Inch")]
        public string Buffer1SetPoint4Inch { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.SetPointLift")]
        public string Buffer1SetPointLift { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.WaferSizeByWafer")]
        public string Buffer1WaferSizeByWafer { get; set; }

        [Subscription("CoolingBuffer1.CoolingBuffer1.WaferSizeBySetPoint")]
        public string Buffer1WaferSizeBySetPoint { get; set; }

        [Subscription("System.CoolingBuffer2Disable")]
        public bool Buffer2Disable { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.Feedback3Inch")]
        public string Buffer2Feedback3Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.Feedback4Inch")]
        public string Buffer2Feedback4Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.FeedbackLift")]
        public string Buffer2FeedbackLift { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPoint3Inch")]
        public string Buffer2SetPoint3Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPoint4Inch")]
        public string Buffer2SetPoint4Inch { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.SetPointLift")]
        public string Buffer2SetPointLift { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.WaferSizeByWafer")]
        public string Buffer2WaferSizeByWafer { get; set; }

        [Subscription("CoolingBuffer2.CoolingBuffer2.WaferSizeBySetPoint")]
        public string Buffer2WaferSizeBySetPoint { get; set; }


        /// <summary>
        /// The "Buffer3" properties read Aligner1 keys and the "Buffer4" properties read Aligner2
        /// keys, consistent with the DeviceName values assigned in the constructor.
        /// </summary>
        [Subscription("System.Aligner1Disable")]
        public bool Buffer3Disable { get; set; }

        [Subscription("Aligner1.Aligner1.Feedback3Inch")]
        public string Buffer3Feedback3Inch { get; set; }

        [Subscription("Aligner1.Aligner1.Feedback4Inch")]
        public string Buffer3Feedback4Inch { get; set; }

        [Subscription("Aligner1.Aligner1.FeedbackLift")]
        public string Buffer3FeedbackLift { get; set; }

        [Subscription("Aligner1.Aligner1.SetPoint3Inch")]
        public string Buffer3SetPoint3Inch { get; set; }

        [Subscription("Aligner1.Aligner1.SetPoint4Inch")]
        public string Buffer3SetPoint4Inch { get; set; }

        [Subscription("Aligner1.Aligner1.SetPointLift")]
        public string Buffer3SetPointLift { get; set; }

        [Subscription("Aligner1.Aligner1.WaferSizeByWafer")]
        public string Buffer3WaferSizeByWafer { get; set; }

        [Subscription("Aligner1.Aligner1.WaferSizeBySetPoint")]
        public string Buffer3WaferSizeBySetPoint { get; set; }

        [Subscription("System.Aligner2Disable")]
        public bool Buffer4Disable { get; set; }

        [Subscription("Aligner2.Aligner2.Feedback3Inch")]
        public string Buffer4Feedback3Inch { get; set; }

        [Subscription("Aligner2.Aligner2.Feedback4Inch")]
        public string Buffer4Feedback4Inch { get; set; }

        [Subscription("Aligner2.Aligner2.FeedbackLift")]
        public string Buffer4FeedbackLift { get; set; }

        [Subscription("Aligner2.Aligner2.SetPoint3Inch")]
        public string Buffer4SetPoint3Inch { get; set; }

        [Subscription("Aligner2.Aligner2.SetPoint4Inch")]
        public string Buffer4SetPoint4Inch { get; set; }

        [Subscription("Aligner2.Aligner2.SetPointLift")]
        public string Buffer4SetPointLift { get; set; }

        [Subscription("Aligner2.Aligner2.WaferSizeByWafer")]
        public string Buffer4WaferSizeByWafer { get; set; }

        [Subscription("Aligner2.Aligner2.WaferSizeBySetPoint")]
        public string Buffer4WaferSizeBySetPoint { get; set; }

        /// <summary>
        /// Created once in the constructor and then updated in place, so bindings keep the same
        /// instances across updates.
        /// </summary>
        public CoolingStageData Buffer1Data { get; set; }
        public CoolingStageData Buffer2Data { get; set; }
        public CoolingStageData Buffer3Data { get; set; }
        public CoolingStageData Buffer4Data { get; set; }

        /// <summary>
        /// Each command expects a string parameter that names the device, so one instance serves
        /// every stage.
        /// </summary>
        public ICommand MoveUp3 { get; set; }
        public ICommand MoveUp4 { get; set; }
        public ICommand MoveUpLift { get; set; }
        public ICommand MoveDown3 { get; set; }
        public ICommand MoveDown4 { get; set; }
        public ICommand MoveDownLift { get; set; }

        /// <summary>
        /// Creates the commands before the data objects. Each DeviceName matches the prefix of that
        /// stage's subscription keys, such as "Aligner1" for Buffer3Data.
        /// </summary>
        public CoolingStageViewModel() : base("LoadPort")
        {
            MoveUp3 = new DelegateCommand<string>(PerformMoveUp3);
            MoveUp4 = new DelegateCommand<string>(PerformMoveUp4);
            MoveUpLift = new DelegateCommand<string>(PerformMoveUpLift);
            MoveDown3 = new DelegateCommand<string>(PerformMoveDown3);
            MoveDown4 = new DelegateCommand<string>(PerformMoveDown4);
            MoveDownLift = new DelegateCommand<string>(PerformMoveDownLift);

            Buffer1Data = new CoolingStageData
            { 
                DeviceName = $"CoolingBuffer1",
            };
            Buffer2Data = new CoolingStageData
            {
                DeviceName = $"CoolingBuffer2",
            };
            Buffer3Data = new CoolingStageData
            {
                DeviceName = $"Aligner1",
            };
            Buffer4Data = new CoolingStageData
            {
                DeviceName = $"Aligner2",
            };
        }

        /// <summary>
        /// The operation name repeats the device name twice, as
        /// "{deviceName}.{deviceName}.Operation", matching the subscription key layout. A null or
        /// empty parameter still sends a request, with the blanks left in.
        /// </summary>
        private void PerformMoveDownLift(string deviceName)
        {
            // For example, with "CoolingBuffer1" this sends
            // "CoolingBuffer1.CoolingBuffer1.MoveDownLift".
            Singleton<InvokeClient>.Instance.Service.DoOperation($"{deviceName}.{deviceName}.MoveDownLift");
        }

        /// <summary>
        /// Same pattern as the method above with the MoveDown4 suffix; "CoolingBuffer2" gives
        /// "CoolingBuffer2.CoolingBuffer2.MoveDown4".
        /// </summary>
        private void PerformMoveDown4(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation($"{deviceName}.{deviceName}.MoveDown4");
        }

        private void PerformMoveDown3(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation($"{deviceName}.{deviceName}.MoveDown3");
        }

        private void PerformMoveUpLift(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation($"{deviceName}.{deviceName}.MoveUpLift");
        }

        private void PerformMoveUp4(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation($"{deviceName}.{deviceName}.MoveUp4");
        }

        /// <summary>
        /// Same pattern with the MoveUp3 suffix; "Aligner2" gives "Aligner2.Aligner2.MoveUp3".
        /// </summary>
        private void PerformMoveUp3(string deviceName)
        {
            Singleton<InvokeClient>.Instance.Service.DoOperation($"{deviceName}.{deviceName}.MoveUp3");
        }
        /// <summary>
        /// Runs the base update first, then copies the current subscribed values of all four stages
        /// into their data objects, and only then raises notification on each object.
        /// </summary>
        protected override void InvokeAfterUpdateProperty(Dictionary<string, object> data)
        {
            base.InvokeAfterUpdateProperty(data);

            // Disable holds the negation of the subscribed flag: when System.CoolingBuffer1Disable
            // is false, Disable becomes true, and the reverse.
            Buffer1Data.Disable = !Buffer1Disable;
            Buffer1Data.Feedback3 = Buffer1Feedback3Inch;
            Buffer1Data.Feedback4 = Buffer1Feedback4Inch;
            Buffer1Data.FeedbackLift = Buffer1FeedbackLift;
            Buffer1Data.SetPoint3 = Buffer1SetPoint3Inch;
            Buffer1Data.SetPoint4 = Buffer1SetPoint4Inch;
            Buffer1Data.SetPointLift = Buffer1SetPointLift;
            Buffer1Data.WaferSizeByWafer = Buffer1WaferSizeByWafer;
            Buffer1Data.WaferSizeBySetPoint = Buffer1WaferSizeBySetPoint;
            // The same six command instances are given to every stage; the string parameter passed
            // when a command runs is the only thing that tells the stages apart.
            Buffer1Data.MoveUp3 = MoveUp3;
            Buffer1Data.MoveDown3 = MoveDown3;
            Buffer1Data.MoveUp4 = MoveUp4;
            Buffer1Data.MoveDown4 = MoveDown4;
            Buffer1Data.MoveUpLift = MoveUpLift;
            Buffer1Data.MoveDownLift = MoveDownLift;

            Buffer2Data.Disable = !Buffer2Disable;
            Buffer2Data.Feedback3 = Buffer2Feedback3Inch;
            Buffer2Data.Feedback4 = Buffer2Feedback4Inch;
            Buffer2Data.FeedbackLift = Buffer2FeedbackLift;
            Buffer2Data.SetPoint3 = Buffer2SetPoint3Inch;
            Buffer2Data.SetPoint4 = Buffer2SetPoint4Inch;
            Buffer2Data.SetPointLift = Buffer2SetPointLift;
            Buffer2Data.WaferSizeByWafer = Buffer2WaferSizeByWafer;
            Buffer2Data.WaferSizeBySetPoint = Buffer2WaferSizeBySetPoint;
            Buffer2Data.MoveUp3 = MoveUp3;
            Buffer2Data.MoveDown3 = MoveDown3;
            Buffer2Data.MoveUp4 = MoveUp4;
            Buffer2Data.MoveDown4 = MoveDown4;
            Buffer2Data.MoveUpLift = MoveUpLift;
            Buffer2Data.MoveDownLift = MoveDownLift;

            // Stage 3 takes its values from the Buffer3 properties, which are fed by Aligner1
            // keys.
            Buffer3Data.Disable = !Buffer3Disable;
            Buffer3Data.Feedback3 = Buffer3Feedback3Inch;
            Buffer3Data.Feedback4 = Buffer3Feedback4Inch;
            Buffer3Data.FeedbackLift = Buffer3FeedbackLift;
            Buffer3Data.SetPoint3 = Buffer3SetPoint3Inch;
            Buffer3Data.SetPoint4 = Buffer3SetPoint4Inch;
            Buffer3Data.SetPointLift = Buffer3SetPointLift;
            Buffer3Data.WaferSizeByWafer = Buffer3WaferSizeByWafer;
            Buffer3Data.WaferSizeBySetPoint = Buffer3WaferSizeBySetPoint;
            Buffer3Data.MoveUp3 = MoveUp3;
            Buffer3Data.MoveDown3 = MoveDown3;
            Buffer3Data.MoveUp4 = MoveUp4;
            Buffer3Data.MoveDown4 = MoveDown4;
            Buffer3Data.MoveUpLift = MoveUpLift;
            Buffer3Data.MoveDownLift = MoveDownLift;

            // Stage 4 takes its values from the Buffer4 properties, which are fed by Aligner2
            // keys; the negation rule for Disable is the same as for the other stages.
            Buffer4Data.Disable = !Buffer4Disable;
            Buffer4Data.Feedback3 = Buffer4Feedback3Inch;
            Buffer4Data.Feedback4 = Buffer4Feedback4Inch;
            Buffer4Data.FeedbackLift = Buffer4FeedbackLift;
            Buffer4Data.SetPoint3 = Buffer4SetPoint3Inch;
            Buffer4Data.SetPoint4 = Buffer4SetPoint4Inch;
            Buffer4Data.SetPointLift = Buffer4SetPointLift;
            Buffer4Data.WaferSizeByWafer = Buffer4WaferSizeByWafer;
            Buffer4Data.WaferSizeBySetPoint = Buffer4WaferSizeBySetPoint;
            Buffer4Data.MoveUp3 = MoveUp3;
            Buffer4Data.MoveDown3 = MoveDown3;
            Buffer4Data.MoveUp4 = MoveUp4;
            Buffer4Data.MoveDown4 = MoveDown4;
            Buffer4Data.MoveUpLift = MoveUpLift;
            Buffer4Data.MoveDownLift = MoveDownLift;


            // Notification is raised once per data object, after every field of all four stages
            // has been assigned, rather than once per field.
            Buffer1Data.InvokePropertyChanged();
            Buffer2Data.InvokePropertyChanged();
            Buffer3Data.InvokePropertyChanged();
            Buffer4Data.InvokePropertyChanged();
        }
    }
}
