/*
 * Animates a two-arm robot drawing in a WPF control, moving it between named stations whose poses
 * come from the StationPosition dictionary. Targets arrive two ways. Each render with a non-null
 * MoveInfo enqueues its BladeTarget on an AnimationQueue, whose StatusUpdated handler runs the
 * move on the dispatcher and blocks until it ends or times out. The station menu built from the
 * dictionary calls MoveRobot directly. A move chains rotations and a horizontal slide through
 * completion callbacks, and CurrentPosition records the last station so that the next move starts
 * from its pose.
 */
using Torrozo.Core.UI.MVVM;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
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
    /// Interaction logic for AtmRobot1.xaml
    /// </summary>
    public partial class AtmRobot1 : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Milliseconds Queue_StatusUpdated waits for a move to finish. A full move is four steps
        /// of MoveTime, about 4 × 300 = 1200 ms, which fits inside this limit.
        /// </summary>
        private const int AnimationTimeout = 3000;

        public int RotateAngle
        {
            get { return (int)GetValue(RotateAngleProperty); }
            set { SetValue(RotateAngleProperty, value); }
        }
        public ModuleName Station
        {
            get { return (ModuleName)GetValue(StationProperty); }
            set { SetValue(StationProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string RobotBladeTarget
        {
            get { return (string)GetValue(RobotBladeTargetProperty); }
            set { SetValue(RobotBladeTargetProperty, value); }
        }

        public string RobotBlade2Target
        {
            get { return (string)GetValue(RobotBlade2TargetProperty); }
            set { SetValue(RobotBlade2TargetProperty, value); }
        }
        public Dictionary<string, Torrozo.Sorter.UI.Controls.StationPosition> StationPosition
        {
            get { return (Dictionary<string, Torrozo.Sorter.UI.Controls.StationPosition>)GetValue(StationPositionProperty); }
            set { SetValue(StationPositionProperty, value); }
        }

        public bool ShowDock
        {
            get { return (bool)GetValue(ShowDockProperty); }
            set { SetValue(ShowDockProperty, value); }
        }

        public Torrozo.Core.Common.WaferInfo Wafer1
        {
            get { return (Torrozo.Core.Common.WaferInfo)GetValue(Wafer1Property); }
            set { SetValue(Wafer1Property, value); }
        }

        public MECF.Framework.Common.CommonData.RobotMoveInfo MoveInfo
        {
            get { return (MECF.Framework.Common.CommonData.RobotMoveInfo)GetValue(MoveInfoProperty); }
            set { SetValue(MoveInfoProperty, value); }
        }

        public Torrozo.Core.Common.WaferInfo Wafer2
        {
            get { return (Torrozo.Core.Common.WaferInfo)GetValue(Wafer2Property); }
            set { SetValue(Wafer2Property, value); }
        }

        /// <summary>
        /// Station key of the last pose set. MoveRobot starts each move from the start pose of this
        /// key, so it must always be a key found in StationPosition.
        /// </summary>
        private string CurrentPosition { get; set; }

        public static readonly DependencyProperty RotateAngleProperty =
            DependencyProperty.Register("RotateAngle", typeof(int), typeof(AtmRobot1), new PropertyMetadata(0));

        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(MECF.Framework.Common.Equipment.ModuleName), typeof(AtmRobot1), new PropertyMetadata(MECF.Framework.Common.Equipment.ModuleName.Efem));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(AtmRobot1), new PropertyMetadata(null));

        public static readonly DependencyProperty RobotBladeTargetProperty =
            DependencyProperty.Register("RobotBladeTarget", typeof(string), typeof(AtmRobot1), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty RobotBlade2TargetProperty =
            DependencyProperty.Register("RobotBlade2Target", typeof(string), typeof(AtmRobot1), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty StationPositionProperty =
            DependencyProperty.Register("StationPosition", typeof(Dictionary<string, Torrozo.Sorter.UI.Controls.StationPosition>), typeof(AtmRobot1), new PropertyMetadata(null, new PropertyChangedCallback(StationPositionChangedCallback)));

        public static readonly DependencyProperty ShowDockProperty =
            DependencyProperty.Register("ShowDock", typeof(bool), typeof(AtmRobot1), new PropertyMetadata(false));

        public static readonly DependencyProperty Wafer1Property =
            DependencyProperty.Register("Wafer1", typeof(Torrozo.Core.Common.WaferInfo), typeof(AtmRobot1), new PropertyMetadata(null));

        /// <summary>
        /// AffectsRender makes each new MoveInfo value re-render the control, and that render is
        /// how OnRender picks up a new target.
        /// </summary>
        public static readonly DependencyProperty MoveInfoProperty =
            DependencyProperty.Register("MoveInfo", typeof(MECF.Framework.Common.CommonData.RobotMoveInfo), typeof(AtmRobot1), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty Wafer2Property =
            DependencyProperty.Register("Wafer2", typeof(Torrozo.Core.Common.WaferInfo), typeof(AtmRobot1), new PropertyMetadata(null));

        List<System.Windows.Controls.MenuItem> menu;

        /// <summary>
        /// Menu is a plain field rather than a dependency property, so PropertyChanged is raised by
        /// hand here to make bindings to Menu refresh when the station dictionary changes.
        /// </summary>
        public List<System.Windows.Controls.MenuItem> Menu
        {
            get { return menu; }
            set
            {
                this.menu = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Menu"));
                }
            }
        }

        public ICommand MoveCommand
        {
            get
            {
                // A new command is built on each get, so each menu item created in
                // StationPositionChangedCallback holds its own instance.
                return new DelegateCommand<string>(this.MoveTo);
            }
        }

        private static void StationPositionChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AtmRobot1 self = (AtmRobot1)d;
            var stations = (Dictionary<string, Torrozo.Sorter.UI.Controls.StationPosition>)e.NewValue;
            // One menu item per station key, each passing its key to MoveTo; a null dictionary
            // leaves no menu.
            self.Menu = stations == null ? null :
                    (from x in stations select new MenuItem() { Header = x.Key, Command = self.MoveCommand, CommandParameter = x.Key }).ToList();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Duration in milliseconds of each rotation and slide step of a move.
        /// </summary>
        protected readonly int MoveTime = 300;

        AnimationQueue queue;
        public AtmRobot1()
        {
            // This trace level is process-wide: it limits data-binding trace output to critical
            // messages for every binding, not just those of this control.
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;

            InitializeComponent();

            // Bindings inside root resolve against this control's own properties.
            root.DataContext = this;

            this.queue = new AnimationQueue("Robot Animation");
            this.queue.StatusUpdated += this.Queue_StatusUpdated;

            // The starting angles are fixed numbers that need not match any dictionary entry.
            // Because CurrentPosition names ArmA.System, the first move begins from the start
            // poses of ArmA.System and ArmB.System, so both keys must be present.
            this.CurrentPosition = "ArmA.System";
            this.canvas1.Rotate(155, true);
            this.canvas2.Rotate(240, true);
            this.canvas3.Rotate(236, true);

            this.canvas21.Rotate(25, true);
            this.canvas22.Rotate(120, true);
            this.canvas23.Rotate(484, true);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Any render enqueues the current BladeTarget, including renders for resize or other
            // reasons. Repeated targets cause no motion because Queue_StatusUpdated skips a move
            // when the current station already equals the target.
            if (MoveInfo != null)
            {
                this.queue.EnqueueStatus(new Torrozo.Sorter.UI.Controls.Common.AnimationParameter()
                {
                    Target = MoveInfo.BladeTarget
                });
            }
        }

        private void Queue_StatusUpdated(object sender, Torrozo.Sorter.UI.Controls.Common.StatusUpdateArgs e)
        {
            string TargetPosition = e.Parameter.Target;
            // CurrentPosition is read and written on the UI thread only, where menu moves and
            // the animation steps also set it.
            string current = null;
            this.Invoke(new Action(() => current = this.CurrentPosition));
            LogMsg(string.Format("Target: {0} - {1}", current, TargetPosition));

            // The move runs asynchronously on the dispatcher. next is passed as the chain's final
            // callback and sets nextEvent, which lets this thread block until the chain reports
            // completion.
            AutoResetEvent nextEvent = new AutoResetEvent(false);
            bool timedOut = false;
            Action next = () => { nextEvent.Set(); };
            Action wait = new Action(() =>
            {
                if (!nextEvent.WaitOne(AnimationTimeout))
                {
                    // The animation may still finish and set the event, so it is not disposed.
                    timedOut = true;
                    LogMsg("Aniamtion time out!");
                }
            });

            // finish runs even after a timeout or when no move was needed. CurrentPosition
            // therefore always ends as the target, and e.Event is always set, which releases
            // whatever waits on it.
            Action finish =
                new Action(() =>
                {
                    this.Invoke(new Action(() => this.CurrentPosition = TargetPosition));
                    e.Event.Set();
                });

            bool needMove = current != TargetPosition; // Avoid the OnRender when back to the original point.
            if (needMove)
            {
                this.Invoke(new Action(() => this.MoveRobot(TargetPosition, next)));
                wait();
            }

            finish();
            if (!timedOut) nextEvent.Dispose();
        }

        /// <summary>
        /// Chains four steps through callbacks: both arms go to the start pose of the current
        /// station, the body slides to the target's X, both arms go to the target's start pose, and
        /// the named arm extends to its end pose. For example, a move from ArmA.System to ArmB.LP1
        /// uses the start poses of ArmA.System and ArmB.System, slides, uses the start poses of
        /// ArmA.LP1 and ArmB.LP1, then extends ArmB. onComplete fires when that last rotation ends.
        /// </summary>
        private void MoveRobot(string target, Action onComplete = null)
        {
            MoveToStart(CurrentPosition, () =>
            {
                TranslateTo(target, () => MoveToStart(target, () => MoveToEnd(target, onComplete)));
            });
        }

        /// <summary>
        /// onComplete is attached to the first canvas2 rotation, which lasts 50 ms.
        /// </summary>
        private void RetractArm(Action onComplete = null)
        {
            canvas2.Rotate(180, true, 50, onComplete);
            canvas3.Rotate(180, true);
            canvas2.Rotate(180, true);
            canvas3.Rotate(180, true);
        }

        private void MoveToStart(string station, Action onComplete = null)
        {
            // Both arms are posed from paired keys. For "ArmB.X", armAPose comes from "ArmA.X" and
            // armBPose from "ArmB.X". Both keys must exist in StationPosition or the lookup throws.
            Torrozo.Sorter.UI.Controls.StationPosition armAPose = station.Contains("ArmA") ? this.StationPosition[station] : this.StationPosition[station.Replace("ArmB", "ArmA")];
            Torrozo.Sorter.UI.Controls.StationPosition armBPose = station.Contains("ArmB") ? this.StationPosition[station] : this.StationPosition[station.Replace("ArmA", "ArmB")];

            // Only the canvas1 rotation carries onComplete. The other five rotations run for the
            // same MoveTime, so they finish together with it.
            canvas1.Rotate(armAPose.StartPosition.Root, true, MoveTime, onComplete);
            canvas2.Rotate(armAPose.StartPosition.Arm, true, MoveTime);
            canvas3.Rotate(armAPose.StartPosition.Hand, true, MoveTime);

            canvas21.Rotate(armBPose.StartPosition.Root, true, MoveTime);
            canvas22.Rotate(armBPose.StartPosition.Arm, true, MoveTime);
            canvas23.Rotate(armBPose.StartPosition.Hand, true, MoveTime);

            // CurrentPosition is set as the rotations start, not when they end.
            this.CurrentPosition = station;
        }

        /// <summary>
        /// Extends only the arm that the key names, using that key's end pose. A key containing
        /// both ArmA and ArmB fires onComplete twice. A key containing neither never fires it, so a
        /// queued move then waits out AnimationTimeout.
        /// </summary>
        private void MoveToEnd(string station, Action onComplete = null)
        {
            Torrozo.Sorter.UI.Controls.StationPosition pt = this.StationPosition[station];
            if (station.Contains("ArmA"))
            {
                canvas1.Rotate(pt.EndPosition.Root, true, MoveTime, onComplete);
                canvas2.Rotate(pt.EndPosition.Arm, true, MoveTime);
                canvas3.Rotate(pt.EndPosition.Hand, true, MoveTime);
            }

            if (station.Contains("ArmB"))
            {
                canvas21.Rotate(pt.EndPosition.Root, true, MoveTime, onComplete);
                canvas22.Rotate(pt.EndPosition.Arm, true, MoveTime);
                canvas23.Rotate(pt.EndPosition.Hand, true, MoveTime);
            }

            this.CurrentPosition = station;
        }

        private void TranslateTo(string station, Action onComplete = null)
        {
            Torrozo.Sorter.UI.Controls.StationPosition pt = this.StationPosition[station];
            // When the start pose has no X, the slide is skipped and the chain continues at once.
            if (pt.StartPosition.X.HasValue)
            {
                Translate(pt.StartPosition.X.Value, onComplete);
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        private void Translate(int x, Action onComplete = null)
        {
            Storyboard sb = new Storyboard();

            // The slide starts from the current effective X. The storyboard's default HoldEnd fill
            // keeps the value left by the previous slide, so each new slide begins where the last
            // one stopped.
            double from = this.translate.X;
            DoubleAnimation animation = new DoubleAnimation(from, x, TimeSpan.FromMilliseconds((double)MoveTime));
            sb.Children.Add(animation);
            Storyboard.SetTarget(animation, this.root);
            // The path resolves to root.RenderTransform, then child 1 of the TransformGroup, then
            // its X. root's RenderTransform must be a TransformGroup whose second child is a
            // TranslateTransform, or the storyboard throws when it begins.
            Storyboard.SetTargetProperty(animation, new PropertyPath("(0).(1)[1].(2)", new DependencyProperty[3]
            {
                System.Windows.UIElement.RenderTransformProperty,
                TransformGroup.ChildrenProperty,
                TranslateTransform.XProperty
            }));

            sb.Completed += (object s, EventArgs e) => { onComplete?.Invoke(); };
            sb.Begin();
        }

        /// <summary>
        /// Menu moves call MoveRobot directly on the UI thread, bypass the queue and pass no
        /// completion callback.
        /// </summary>
        private void MoveTo(string target)
        {
            MoveRobot(target);
        }

        private void Invoke(Action action)
        {
            // Blocks the caller until the action has run on the UI thread.
            this.Dispatcher.Invoke(action);
        }

        private void LogMsg(string msg)
        {
            var module = "Robot";
            // Log lines go to standard output only, in the form "Robot <msg>".
            System.Console.WriteLine("{0} {1}", module, msg);
        }
    }
}
