/*
 * Draws a two-load-port EFEM view with two buffers and binds its XAML to this control's own
 * properties. The aligner and cooling buffer wafers are dependency properties, so bound updates
 * reach the view. The buffer wafer arrays, disable flags and robot motion info are plain
 * properties with Subscription attributes that pair a data key with a module name. StationPosition
 * supplies start and end robot poses for each arm and station, including Buffer1 and Buffer2.
 * InitializeComponent must run before root is used, because it creates root.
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
    /// EFEM2LP2BFJet.xaml 的交互逻辑
    /// </summary>
    public partial class EFEM2LP2BFJet : EFEMBase
    {
        /// <summary>
        /// Each registration passes no metadata, so the value defaults to null and no change
        /// callback runs. The registered string must match the CLR wrapper's name for XAML bindings
        /// to find the property.
        /// </summary>
        public static readonly DependencyProperty Aligner1WaferProperty = DependencyProperty.Register("Aligner1Wafer", typeof(WaferInfo), typeof(EFEM2LP2BFJet));
        public static readonly DependencyProperty Aligner2WaferProperty = DependencyProperty.Register("Aligner2Wafer", typeof(WaferInfo), typeof(EFEM2LP2BFJet));
        public static readonly DependencyProperty CoolingBuffer1WaferProperty = DependencyProperty.Register("CoolingBuffer1Wafer", typeof(WaferInfo), typeof(EFEM2LP2BFJet));
        public static readonly DependencyProperty CoolingBuffer2WaferProperty = DependencyProperty.Register("CoolingBuffer2Wafer", typeof(WaferInfo), typeof(EFEM2LP2BFJet));

        public EFEM2LP2BFJet()
        {
            InitializeComponent();
            // Scoping DataContext to root lets the inner XAML bind to this control, while the
            // control's own DataContext stays inherited for bindings a host sets on it. This line
            // depends on InitializeComponent having created root.
            root.DataContext = this;
        }

        /// <summary>
        /// Both buffer arrays use the same key, "ModuleWaferList", and differ only by module name,
        /// Buffer1 or Buffer2. Each is an array rather than a single WaferInfo, and it stays null
        /// until something assigns it.
        /// </summary>
        [Subscription("ModuleWaferList", "Buffer1")]
        public WaferInfo[] Buffer1Wafers { get; set; }

        [Subscription("ModuleWaferList", "Buffer2")]
        public WaferInfo[] Buffer2Wafers { get; set; }

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue. Bindings call SetValue directly and
        /// skip these setters, so logic added here would not run for bound updates.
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
        /// These are plain auto-properties, so changing them raises no notification from this
        /// class. Each pairs its key with the "System" module name.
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
        /// Keyed to the "Robot" module, unlike the System flags above.
        /// </summary>
        [Subscription("RobotMoveInfo", "Robot")]
        public RobotMoveInfo RobotMoveInfo { get; set; }   //机器人运动信息

        /// <summary>
        /// Returns a new dictionary on each read, so edits made by a caller are not kept. Keys are
        /// "ArmA.&lt;station&gt;" or "ArmB.&lt;station&gt;" literals. An unlisted station read
        /// through the indexer throws KeyNotFoundException.
        /// </summary>
        public override Dictionary<string, StationPosition> StationPosition
        {
            get
            {
                // StartPosition sets X to 0 and EndPosition leaves it unset; both set Root, Arm
                // and Hand. For ArmB.Buffer1, Root goes from 100 to 165 (+65), Arm from 134 to 100
                // (−34) and Hand from 395 to 365 (−30). Values may be negative, as in
                // ArmA.Buffer2, where Hand runs from −34 to 0. The System entries have equal start
                // and end poses.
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
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 233, Arm = 179, Hand = 67 }, EndPosition = new RobotPosition { Root = 194, Arm = 225, Hand = 52 } }
                    },
                    {
                            $"ArmB.LP1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 18, Arm = 173, Hand = 281 }, EndPosition = new RobotPosition { Root = 42, Arm = 131, Hand = 302 } }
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
                            $"ArmA.Buffer1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 277, Arm = 212, Hand = 140 }, EndPosition = new RobotPosition { Root = 295, Arm = 248, Hand = 86 } }
                    },
                    {
                            $"ArmB.Buffer1",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 100, Arm = 134, Hand = 395 }, EndPosition = new RobotPosition { Root = 165, Arm = 100, Hand = 365 } }
                    },
                    {
                            $"ArmA.Buffer2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 436, Arm = 229, Hand = -34 }, EndPosition = new RobotPosition { Root = 375, Arm = 256, Hand = 0 } }
                    },
                    {
                            $"ArmB.Buffer2",
                             new StationPosition { StartPosition = new RobotPosition { X = 0, Root = 264, Arm = 146, Hand = 221 }, EndPosition = new RobotPosition { Root = 242, Arm = 115, Hand = 273 } }
                    }
                };
            }
        }
    }
}
