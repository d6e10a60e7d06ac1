/*
 * Draws a single-load-port EFEM view whose XAML binds to this control's own properties. The two
 * aligner wafers and the two cooling buffer wafers are WPF dependency properties, so bound updates
 * reach the view. The disable flags and robot motion info are plain properties tagged with
 * Subscription attributes that pair a data key with a module name. The StationPosition override
 * supplies the table of start and end robot poses for each arm and station. InitializeComponent
 * must run before root is touched, because it creates root.
 */
using System.Collections.Generic;
using System.Windows;
using Torrozo.Core.Common;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.Controls;
using MECF.Framework.Common.CommonData;

namespace EfemUI.Controls
{
    /// <summary>
    /// EFEM1LPJet.xaml 的交互逻辑
    /// </summary>
    public partial class EFEM1LPJet : EFEMBase
    {
        /// <summary>
        /// Each registration names this control as owner and passes no metadata, so the value
        /// defaults to null and no change callback runs. The registered string must match the CLR
        /// wrapper's name below for XAML bindings to find the property.
        /// </summary>
        public static readonly DependencyProperty Aligner1WaferProperty = DependencyProperty.Register("Aligner1Wafer", typeof(WaferInfo), typeof(EFEM1LPJet));
        public static readonly DependencyProperty Aligner2WaferProperty = DependencyProperty.Register("Aligner2Wafer", typeof(WaferInfo), typeof(EFEM1LPJet));
        public static readonly DependencyProperty CoolingBuffer1WaferProperty = DependencyProperty.Register("CoolingBuffer1Wafer", typeof(WaferInfo), typeof(EFEM1LPJet));
        public static readonly DependencyProperty CoolingBuffer2WaferProperty = DependencyProperty.Register("CoolingBuffer2Wafer", typeof(WaferInfo), typeof(EFEM1LPJet));


        public EFEM1LPJet()
        {
            InitializeComponent();

            // Setting DataContext on root rather than on the control lets the XAML inside root
            // bind to this control's properties. The control's own DataContext is still inherited
            // from its parent, so bindings a host places on this control resolve against the
            // host's data. This must follow InitializeComponent, which creates root.
            root.DataContext = this;
        }

        /// <summary>
        /// These wrappers only forward to GetValue and SetValue. WPF bindings and styles call
        /// SetValue directly and skip the setter, so any logic added here would not run for bound
        /// updates.
        /// </summary>
        public WaferInfo Aligner1Wafer
        {
            get => (WaferInfo)GetValue(Aligner1WaferProperty);
            set => SetValue(Aligner1WaferProperty, value);
        }
        public WaferInfo Aligner2Wafer
        {
            get => (WaferInfo)GetValue(Aligner2WaferProperty);
            set => SetValue(Aligner2WaferProperty, value);
        }

        public WaferInfo CoolingBuffer1Wafer
        {
            get => (WaferInfo)GetValue(CoolingBuffer1WaferProperty);
            set => SetValue(CoolingBuffer1WaferProperty, value);
        }

        public WaferInfo CoolingBuffer2Wafer
        {
            get => (WaferInfo)GetValue(CoolingBuffer2WaferProperty);
            set => SetValue(CoolingBuffer2WaferProperty, value);
        }

        /// <summary>
        /// Unlike the wafer slots, these flags are plain auto-properties that raise no change
        /// notification from this class. The Subscription attribute pairs each flag's key with the
        /// "System" module name.
        /// </summary>
        [Subscription("CoolingBuffer1Disable", "System")]
        public bool CoolingBuffer1Disable { get; set; }

        [Subscription("CoolingBuffer2Disable", "System")]
        public bool CoolingBuffer2Disable { get; set; }

        [Subscription("Aligner1Disable", "System")]
        public bool Aligner1Disable { get; set; }

        [Subscription("Aligner2Disable", "System")]
        public bool Aligner2Disable { get; set; }

        /// <summary>
        /// Motion info is keyed to the "Robot" module rather than "System".
        /// </summary>
        [Subscription("RobotMoveInfo", "Robot")]
        public RobotMoveInfo RobotMoveInfo { get; set; }   //机器人运动信息

        /// <summary>
        /// Builds a new dictionary on every read, so each caller gets its own copy and edits to it
        /// are not kept. Keys take the form "ArmA.&lt;station&gt;" or "ArmB.&lt;station&gt;". The $
        /// prefix has no placeholders, so each key is a plain literal. Reading an unlisted key
        /// through the indexer throws KeyNotFoundException.
        /// </summary>
        public override Dictionary<string, StationPosition> StationPosition
        {
            get
            {
                // StartPosition sets X to 0 while EndPosition leaves X unset; both set Root, Arm
                // and Hand. For ArmA.LP1, Root goes from 178 to 168 (−10), Arm from 158 to 215
                // (+57) and Hand from 113 to 67 (−46). The two System entries have equal start and
                // end values, so they describe a pose with no change between the two.
                return new Dictionary<string, StationPosition>()
                {
                    {
                            $"ArmA.System",
                            new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 155, Arm = 240, Hand = 236 }, EndPosition = new RobotPosition { Root = 155, Arm = 240, Hand = 236 } }
                    },
                    {
                            $"ArmB.System",
                            new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 25, Arm = 120, Hand = 484 }, EndPosition = new RobotPosition { Root = 25, Arm = 120, Hand = 484 } }
                    },
                    {
                            $"ArmA.LP1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 178, Arm = 158, Hand = 113 }, EndPosition = new RobotPosition { Root = 168, Arm = 215, Hand = 67 } }
                    },
                    {
                            $"ArmB.LP1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 2, Arm = 205, Hand = 243 }, EndPosition = new RobotPosition { Root = 10, Arm = 145, Hand = 293 } }
                    },
                    {
                            $"ArmA.LP2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 152, Arm = 187, Hand = 93 }, EndPosition = new RobotPosition { Root = 140, Arm = 227, Hand = 61 } }
                    },
                    {
                            $"ArmB.LP2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = -40, Arm = 178, Hand = 286 }, EndPosition = new RobotPosition { Root = -12, Arm = 140, Hand = 301 } }
                    },
                    {
                            $"ArmA.CoolingBuffer1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 252, Arm = 189, Hand = 81 }, EndPosition = new RobotPosition { Root = 235, Arm = 230, Hand = 58 } }
                    },
                    {
                            $"ArmB.CoolingBuffer1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 81, Arm = 158, Hand = 276 }, EndPosition = new RobotPosition { Root = 98, Arm = 112, Hand = 312 } }
                    },
                    {
                            $"ArmA.CoolingBuffer2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 286, Arm = 187, Hand = 88 }, EndPosition = new RobotPosition { Root = 272, Arm = 230, Hand = 58 } }
                    },
                    {
                            $"ArmB.CoolingBuffer2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 82, Arm = 166, Hand = 307 }, EndPosition = new RobotPosition { Root = 124, Arm = 117, Hand = 318 } }
                    },
                    {
                            $"ArmA.Aligner1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 100, Arm = 202, Hand = 83 }, EndPosition = new RobotPosition { Root = 82, Arm = 243, Hand = 56 } }
                    },
                    {
                            $"ArmB.Aligner1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = -77, Arm = 171, Hand = 285 }, EndPosition = new RobotPosition { Root = -60, Arm = 132, Hand = 307 } }
                    },
                    {
                            $"ArmA.Aligner2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 90, Arm = 198, Hand = 55 }, EndPosition = new RobotPosition { Root = 53, Arm = 243, Hand = 48 } }
                    },
                    {
                            $"ArmB.Aligner2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = -114, Arm = 173, Hand = 278 }, EndPosition = new RobotPosition { Root = -97, Arm = 132, Hand = 307 } }
                    },
                    {
                            $"ArmA.LL1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 195, Arm = 195, Hand = 240 }, EndPosition = new RobotPosition { Root = 203, Arm = 128, Hand = 298 } }
                    },
                    {
                            $"ArmB.LL1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = -13, Arm = 165, Hand = 478 }, EndPosition = new RobotPosition { Root = -23, Arm = 232, Hand = 422 } }
                    },
                    {
                            $"ArmA.LL2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 436, Arm = 229, Hand = -34 }, EndPosition = new RobotPosition { Root = 375, Arm = 256, Hand = 0 } }
                    },
                    {
                            $"ArmB.LL2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 264, Arm = 146, Hand = 221 }, EndPosition = new RobotPosition { Root = 242, Arm = 115, Hand = 273 } }
                    }
                };
            }
        }
    }
}
