/*
 * Draws a two-armed robot and animates it between named station poses taken from the
 * StationPosition dictionary. Each render pass with a MoveInfo set puts the blade target on an
 * AnimationQueue. The queue's StatusUpdated handler then runs a chained move through the
 * Dispatcher, blocks until the last step reports back or 3000 ms pass, records the target in
 * CurrentPosition and signals the queue's event. A move chain poses both arms at the current
 * station's start pose, translates the body, poses both arms at the target's start pose, and
 * finally swings the target arm to its end pose. The same dictionary also builds a context menu
 * whose items start that chain directly.
 */
using Torrozo.Core.Common;
using Torrozo.Core.UI.MVVM;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.Equipment;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace EfemUI.Controls
{ 
    /// <summary>
    /// Interaction logic for AtmRobot.xaml
    /// </summary>
    public partial class AtmRobot : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Milliseconds Queue_StatusUpdated waits for one move chain before it gives up and records
        /// the target anyway.
        /// </summary>
        private const int AnimationTimeout = 3000;

        public AtmRobot()
        {
            // This switch is process-wide, so lowering it to Critical hides binding warnings for
            // every binding, not only this control's.
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
            InitializeComponent();
            // Bindings inside root resolve against this control's own dependency properties.
            this.root.DataContext=this;

            // The queue hands targets to Queue_StatusUpdated one at a time.
            queue = new AnimationQueue("Robot Animation");
            queue.StatusUpdated += Queue_StatusUpdated;
            // This starting key is the first one MoveToStart looks up, so the dictionary must hold
            // both "ArmA.System" and "ArmB.System".
            CurrentPosition = "ArmA.System"; //note current is system
            // Initial angles with no station data: canvas1 to canvas3 are the ArmA segments and
            // canvas21 to canvas23 the ArmB segments, matching MoveToStart.
            canvas1.Rotate(155, true, 0, 0, 0);
            canvas2.Rotate(240, true, 0, 0, 0);
            canvas3.Rotate(236, true, 0, 0, 0);
            canvas21.Rotate(25, true, 0, 0, 0);
            canvas22.Rotate(120, true, 0, 0, 0);
            canvas23.Rotate(484, true, 0, 0, 0);
        }

        /// <summary>
        /// Milliseconds used for each rotation step and for the body translation.
        /// </summary>
        protected readonly int MoveTime = 300;

        public bool IsEnableTextMenu
        {
            get { return (bool)GetValue(IsEnableTextMenuProperty); }
            set { SetValue(IsEnableTextMenuProperty, value); }
        }

        public static readonly DependencyProperty IsEnableTextMenuProperty =
            DependencyProperty.Register("IsEnableTextMenu", typeof(bool), typeof(AtmRobot), new PropertyMetadata(true));

        public int RotateAngle
        {
            get { return (int)GetValue(RotateAngleProperty); }
            set { SetValue(RotateAngleProperty, value); }
        }

        public static readonly DependencyProperty RotateAngleProperty =
            DependencyProperty.Register("RotateAngle", typeof(int), typeof(AtmRobot), new PropertyMetadata(0));

        public ModuleName Station
        {
            get { return (ModuleName)GetValue(StationProperty); }
            set { SetValue(StationProperty, value); }
        }


        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(AtmRobot), new PropertyMetadata(ModuleName.Aligner));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(AtmRobot), new PropertyMetadata(null));

        public string RobotBladeTarget
        {
            get { return (string)GetValue(RobotBladeTargetProperty); }
            set { SetValue(RobotBladeTargetProperty, value); }
        }

        public static readonly DependencyProperty RobotBladeTargetProperty =
            DependencyProperty.Register("RobotBladeTarget", typeof(string), typeof(AtmRobot), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public string RobotBlade2Target
        {
            get { return (string)GetValue(RobotBlade2TargetProperty); }
            set { SetValue(RobotBlade2TargetProperty, value); }
        }

        public static readonly DependencyProperty RobotBlade2TargetProperty =
            DependencyProperty.Register("RobotBlade2Target", typeof(string), typeof(AtmRobot), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Keys carry an "ArmA" or "ArmB" prefix, for example "ArmA.LP1". Each station needs one
        /// key for each arm.
        /// </summary>
        public Dictionary<string, StationPosition> StationPosition
        {
            get { return (Dictionary<string, StationPosition>)GetValue(StationPositionProperty); }
            set { SetValue(StationPositionProperty, value); }
        }

        public static readonly DependencyProperty StationPositionProperty =
            DependencyProperty.Register("StationPosition", typeof(Dictionary<string, StationPosition>), typeof(AtmRobot), new PropertyMetadata(null, StationPositionChangedCallback));

        public bool ShowDock
        {
            get { return (bool)GetValue(ShowDockProperty); }
            set { SetValue(ShowDockProperty, value); }
        }

        public static readonly DependencyProperty ShowDockProperty =
            DependencyProperty.Register("ShowDock", typeof(bool), typeof(AtmRobot), new PropertyMetadata(false));


        public WaferInfo Wafer1
        {
            get { return (WaferInfo)GetValue(Wafer1Property); }
            set { SetValue(Wafer1Property, value); }
        }

        public static readonly DependencyProperty Wafer1Property =
            DependencyProperty.Register("Wafer1", typeof(WaferInfo), typeof(AtmRobot), new PropertyMetadata(null));

        /// <summary>
        /// Because of AffectsRender, a change here re-runs OnRender, and OnRender is where the
        /// target gets queued.
        /// </summary>
        public RobotMoveInfo MoveInfo
        {
            get { return (RobotMoveInfo)GetValue(MoveInfoProperty); }
            set { SetValue(MoveInfoProperty, value); }
        }

        public static readonly DependencyProperty MoveInfoProperty =
            DependencyProperty.Register("MoveInfo", typeof(RobotMoveInfo), typeof(AtmRobot), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public WaferInfo Wafer2
        {
            get { return (WaferInfo)GetValue(Wafer2Property); }
            set { SetValue(Wafer2Property, value); }
        }

        public static readonly DependencyProperty Wafer2Property =
            DependencyProperty.Register("Wafer2", typeof(WaferInfo), typeof(AtmRobot), new PropertyMetadata(null));

        /// <summary>
        /// Key of the last pose applied. Queue_StatusUpdated compares it with each target to decide
        /// whether to move.
        /// </summary>
        private string CurrentPosition { get; set; }



        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // OnRender can run for reasons other than a MoveInfo change, so the same target may be
            // queued repeatedly. Queue_StatusUpdated skips the animation when the target equals
            // CurrentPosition.
            if (MoveInfo != null)
                queue.EnqueueStatus(new AnimationParameter { Target = MoveInfo.BladeTarget });
        }

        void Queue_StatusUpdated(object sender, StatusUpdateArgs e)
        {
            var TargetPosition = e.Parameter.Target;
            // CurrentPosition is read and written on the UI thread only, where menu moves and
            // the animation steps also set it.
            string current = null;
            // The value is read through the Dispatcher so the read runs on the thread that owns
            // this control.
            this.Invoke(() => current = CurrentPosition);

            LogMsg(string.Format("Target: {0} - {1}", current,TargetPosition));


            // The final callback of the move chain sets this event, and the wait lambda blocks on
            // it.
            AutoResetEvent nextEvent = new AutoResetEvent(false);
            bool timedOut = false;
            Action next =
                () =>
                {
                    nextEvent.Set();
                };

            Action wait =
                () =>
                {                    
                    // If the chain's last callback never fires, the wait gives up after
                    // AnimationTimeout. For example, with a target key that contains neither
                    // "ArmA" nor "ArmB", MoveToEnd drops onComplete.
                    if (!nextEvent.WaitOne(AnimationTimeout))
                    {
                        // The animation may still finish and set the event, so it is not disposed.
                        timedOut = true;
                        LogMsg("Aniamtion time out!");
                    }
                };

            //已經完成動畫
            Action complete =
                () =>
                {
                    // The target is recorded even after a timeout, so the next comparison treats
                    // it as reached.
                    this.Invoke(() => CurrentPosition = TargetPosition);
                    // Signalling the queue's event lets it go on to the next queued target.
                    e.Event.Set();
                };      

            // When the target equals the current position, the code goes straight to complete, so
            // no animation runs and no wait happens.
            if (current != TargetPosition)
            {
                this.Invoke(() => MoveRobot(TargetPosition, next));
                wait();                
            }
            complete();
            if (!timedOut) nextEvent.Dispose();
        }

        /// <summary>
        /// Example: from "ArmA.LP1" to "ArmB.LP2". Both arms go to LP1's start pose, the body moves
        /// to the X of "ArmB.LP2", both arms go to LP2's start pose, and then only ArmB swings to
        /// its end pose.
        /// </summary>
        private void MoveRobot(string target, Action onComplete = null)
        {
            MoveToStart(CurrentPosition,
                () => TranslateTo(target,
                    () => MoveToStart(target,
                        () => MoveToEnd(target, onComplete))));

        }

        private void RetractArm(Action onComplete =null)
        {            
            canvas2.Rotate(180, true, 50, 0, 0, onComplete);
            canvas3.Rotate(180, true, 0, 0, 0);
            canvas2.Rotate(180, true, 0, 0, 0);
            canvas3.Rotate(180, true, 0, 0, 0);
        }

        private void MoveToStart(string station, Action onComplete =null)
        {
            // Both arms are always posed. The other arm's key comes from swapping the prefix, so
            // "ArmB.LP1" reads "ArmA.LP1" and "ArmB.LP1"; both keys must exist. armAPose always
            // holds the ArmA entry.
            var armAPose = station.Contains("ArmA") ? StationPosition[station] : StationPosition[station.Replace("ArmB", "ArmA")];
            var armBPose = station.Contains("ArmB") ? StationPosition[station] : StationPosition[station.Replace("ArmA", "ArmB")];

            // Only the canvas1 rotation carries onComplete. The others run for the same MoveTime
            // alongside it.
            canvas1.Rotate(armAPose.StartPosition.Root, true, MoveTime, 0, 0, onComplete);
            canvas2.Rotate(armAPose.StartPosition.Arm, true, MoveTime, 0, 0);
            canvas3.Rotate(armAPose.StartPosition.Hand, true, MoveTime, 0, 0);

            canvas21.Rotate(armBPose.StartPosition.Root, true, MoveTime, 0, 0);
            canvas22.Rotate(armBPose.StartPosition.Arm, true, MoveTime, 0, 0);
            canvas23.Rotate(armBPose.StartPosition.Hand, true, MoveTime, 0, 0);

            // Set as soon as the animations start, not when they finish, so a later step reading
            // CurrentPosition already sees this station.
            CurrentPosition = station;
        }

        private void MoveToEnd(string station, Action onComplete=null)
        {

            var targetArm = StationPosition[station];

            // A key with neither prefix never calls onComplete. A key containing both prefixes
            // would call it twice.
            if (station.Contains("ArmA"))
            {
                canvas1.Rotate(targetArm.EndPosition.Root, true, MoveTime, 0, 0, onComplete);
                canvas2.Rotate(targetArm.EndPosition.Arm, true, MoveTime, 0, 0);
                canvas3.Rotate(targetArm.EndPosition.Hand, true, MoveTime, 0, 0);
            }
            if (station.Contains("ArmB"))
            {
                canvas21.Rotate(targetArm.EndPosition.Root, true, MoveTime, 0, 0, onComplete);
                canvas22.Rotate(targetArm.EndPosition.Arm, true, MoveTime, 0, 0);
                canvas23.Rotate(targetArm.EndPosition.Hand, true, MoveTime, 0, 0);
            }

            CurrentPosition = station;
        }

        private void TranslateTo(string station, Action onComplete = null)
        {
            var targetArm = StationPosition[station];
            // With no X, the translation is skipped and the chain continues at once.
            if (targetArm.StartPosition.X != null)
                Translate(targetArm.StartPosition.X.Value, onComplete);
            else onComplete?.Invoke();
        }

        private void Translate(int x, Action onComplete = null)
        {
            Storyboard sb = new Storyboard();
            var fromX = translate.X;
            // The animation starts from the current X, so one move continues smoothly from where
            // the last one ended.
            DoubleAnimation da = new DoubleAnimation(fromX, x, TimeSpan.FromMilliseconds(MoveTime));
            sb.Children.Add(da);

            Storyboard.SetTarget(da, this.root);
            // The path means root.RenderTransform as a TransformGroup whose child at index 1 is a
            // TranslateTransform, and it animates that transform's X. The root transform must keep
            // that layout.
            Storyboard.SetTargetProperty(da, new PropertyPath("(0).(1)[1].(2)", UIElement.RenderTransformProperty, TransformGroup.ChildrenProperty, TranslateTransform.XProperty));
            sb.Completed += (s, e) =>
            {
                onComplete?.Invoke();
            };
            sb.Begin();

        }

        private void MoveTo(string target)
        {
            // Menu moves call MoveRobot directly rather than going through the queue, so one can
            // overlap a queued animation.
            MoveRobot(target);
        }

        #region Menu

        public List<MenuItem> Menu
        {
            get => menu;
            set
            {
                menu = value;
                // Raising the event makes bindings to Menu rebuild the context menu.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Menu"));
            }
        }

        /// <summary>
        /// A new command is created on each read, so every menu item the callback builds gets its
        /// own instance.
        /// </summary>
        public ICommand MoveCommand => new DelegateCommand<string>(this.MoveTo);

        /// <summary>
        /// Builds one menu item per key, and the key serves as both header and move target. A null
        /// dictionary leaves no menu.
        /// </summary>
        private static void StationPositionChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (d as AtmRobot);
            var stations = (Dictionary<string, StationPosition>)e.NewValue;

            self.Menu = stations?.Select(x => new MenuItem { Header = x.Key, Command = self.MoveCommand, CommandParameter = x.Key }).ToList();

        }

        #endregion

        private void Invoke(Action action)
        {
            // Dispatcher.Invoke is synchronous: the caller blocks until the action has run on the
            // control's thread.
            this.Dispatcher.Invoke(action);
        }


        private void LogMsg(string msg)
        {
            var module = "Robot";
            // Messages go to the console only, with "Robot" in front.
            Console.WriteLine("{0} {1}", module, msg);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private List<MenuItem> menu;

        private AnimationQueue queue;

    }
}
