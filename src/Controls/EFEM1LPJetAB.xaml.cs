/*
 * Defines a WPF control built on EFEMBase that holds the wafers at two aligners and two cooling
 * buffers, and the start and end robot arm positions for each station. The four wafer slots and
 * the text-menu flag are dependency properties, so XAML and parent views can bind to them. The
 * constructor makes the control the data context of its root element, so those bindings resolve
 * against the control itself. Arm geometry comes from the StationPosition table, keyed by arm and
 * station name. The flags and the robot move data are plain properties tagged with Subscription
 * keys.
 */
using Torrozo.Core.Common;
using Torrozo.Core.Util;
using Torrozo.Sorter.UI.Controls;
using MECF.Framework.Common.CommonData;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace EfemUI.Controls
{
    public partial class EFEM1LPJetAB : EFEMBase
    {
        /// <summary>
        /// Registered with a default of true, so IsEnableTextMenu stays true unless a binding,
        /// style or setter changes it.
        /// </summary>
        public static readonly DependencyProperty IsEnableTextMenuProperty =
            DependencyProperty.Register(nameof(IsEnableTextMenu), typeof(bool), typeof(EFEM1LPJetAB),
                new PropertyMetadata(true));

        /// <summary>
        /// A null delegate selects the PropertyMetadata overload that takes only a change callback.
        /// The default value is therefore null, and no change handler runs. The three wafer
        /// properties below use the same pattern.
        /// </summary>
        public static readonly DependencyProperty Aligner1WaferProperty =
            DependencyProperty.Register(nameof(Aligner1Wafer), typeof(WaferInfo), typeof(EFEM1LPJetAB),
                new PropertyMetadata(default(PropertyChangedCallback)));

        public static readonly DependencyProperty Aligner2WaferProperty =
            DependencyProperty.Register(nameof(Aligner2Wafer), typeof(WaferInfo), typeof(EFEM1LPJetAB),
                new PropertyMetadata(default(PropertyChangedCallback)));

        public static readonly DependencyProperty CoolingBuffer1WaferProperty =
            DependencyProperty.Register(nameof(CoolingBuffer1Wafer), typeof(WaferInfo), typeof(EFEM1LPJetAB),
                new PropertyMetadata(default(PropertyChangedCallback)));

        public static readonly DependencyProperty CoolingBuffer2WaferProperty =
            DependencyProperty.Register(nameof(CoolingBuffer2Wafer), typeof(WaferInfo), typeof(EFEM1LPJetAB),
                new PropertyMetadata(default(PropertyChangedCallback)));

        /// <summary>
        /// InitializeComponent must run first because it creates the named root element that the
        /// next line uses.
        /// </summary>
        public EFEM1LPJetAB()
        {
            InitializeComponent();
            // With the control as its own data context, bindings under root reach properties such
            // as Aligner1Wafer directly. A data context inherited from a parent no longer reaches
            // elements under root, although the control element keeps its own.
            this.root.DataContext = this;
        }

        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue. WPF bindings and styles set the
        /// value through the property system without calling this setter, so logic added here would
        /// not run for them.
        /// </summary>
        public bool IsEnableTextMenu
        {
            get { return (bool)GetValue(IsEnableTextMenuProperty); }
            set { SetValue(IsEnableTextMenuProperty, value); }
        }

        /// <summary>
        /// Null until set or bound, as the registration gives no default value.
        /// </summary>
        public WaferInfo Aligner1Wafer
        {
            get { return (WaferInfo)GetValue(Aligner1WaferProperty); }
            set { SetValue(Aligner1WaferProperty, value); }
        }

        public WaferInfo Aligner2Wafer
        {
            get { return (WaferInfo)GetValue(Aligner2WaferProperty); }
            set { SetValue(Aligner2WaferProperty, value); }
        }

        public WaferInfo CoolingBuffer1Wafer
        {
            get { return (WaferInfo)GetValue(CoolingBuffer1WaferProperty); }
            set { SetValue(CoolingBuffer1WaferProperty, value); }
        }

        public WaferInfo CoolingBuffer2Wafer
        {
            get { return (WaferInfo)GetValue(CoolingBuffer2WaferProperty); }
            set { SetValue(CoolingBuffer2WaferProperty, value); }
        }

        /// <summary>
        /// The two-argument Subscription form gives a key and a second name, here System. The next
        /// three Disable flags follow the same form.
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
        /// Uses Robot instead of System as the second Subscription name. It holds a RobotMoveInfo
        /// under the key RobotMoveInfo.
        /// </summary>
        [Subscription("RobotMoveInfo", "Robot")]
        public RobotMoveInfo RobotMoveInfo { get; set; }

        /// <summary>
        /// Expression-bodied, so every read builds a fresh dictionary: changing a returned copy
        /// does not affect later reads. Keys join arm and station with a dot, as in "ArmB.LL2".
        /// Each entry pairs a start and an end RobotPosition given as Root, Arm and Hand, and X is
        /// set to 0 only on the start. "ArmA.LP1" goes from Root 178, Arm 158, Hand 113 to Root
        /// 168, Arm 215, Hand 67, while both System entries have identical start and end. Reading
        /// an unlisted key such as "ArmA.PMA" through the indexer throws KeyNotFoundException.
        /// </summary>
        public override Dictionary<string, StationPosition> StationPosition => new Dictionary<string, StationPosition>
        {
                {
                    "ArmA.System",
                    new StationPosition
                    {
                        StartPosition = new RobotPosition{X = 0,Root = 155, Arm = 240, Hand =236},
                        EndPosition = new RobotPosition{Root = 155, Arm = 240, Hand =236},
                    }
                },
            {
                "ArmB.System",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 25, Arm = 120, Hand =484},
                    EndPosition = new RobotPosition{Root = 25, Arm = 120, Hand =484},
                }
            },
            {
                "ArmA.LP1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 178, Arm = 158, Hand = 113},
                    EndPosition = new RobotPosition{Root = 168, Arm = 215, Hand = 67},
                }
            },
            {
                "ArmB.LP1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 2, Arm = 205, Hand = 243},
                    EndPosition = new RobotPosition{Root = 10, Arm = 145, Hand = 293},
                }
            },
            {
                "ArmA.LP2",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 152, Arm = 187, Hand = 93},
                    EndPosition = new RobotPosition{Root = 140, Arm = 227, Hand = 61},
                }
            },
            {
                "ArmB.LP2",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = -40, Arm =178, Hand = 286},
                    EndPosition = new RobotPosition{Root = -12, Arm = 140, Hand = 301},
                }
            },
            {
                "ArmA.CoolingBuffer1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 252, Arm = 189, Hand = 81},
                    EndPosition = new RobotPosition{Root = 235, Arm = 230, Hand = 58},
                }
            },
            {
                "ArmB.CoolingBuffer1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 81, Arm = 158, Hand = 276},
                    EndPosition = new RobotPosition{Root = 98, Arm = 112, Hand =312},
                }
            },
            {
                "ArmA.CoolingBuffer2",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 286, Arm = 187, Hand = 88},
                    EndPosition = new RobotPosition{Root = 272, Arm = 230, Hand = 58},
                }
            },
            {
                "ArmB.CoolingBuffer2",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 82, Arm = 166, Hand = 307},
                    EndPosition = new RobotPosition{Root = 124, Arm = 117, Hand = 318},
                }
            },
            {
                "ArmA.Aligner1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 100, Arm = 202, Hand = 83},
                    EndPosition = new RobotPosition{Root = 82, Arm = 243, Hand = 56},
                }
            },
            {
                "ArmB.Aligner1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = -77, Arm = 171, Hand = 285},
                    EndPosition = new RobotPosition{Root = -60, Arm = 132, Hand = 307},
                }
            },
            {
                "ArmA.Buffer",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 90, Arm = 198, Hand = 55},
                    EndPosition = new RobotPosition{Root = 53, Arm = 243, Hand = 48},
                }
            },
            {
                "ArmB.Buffer",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = -114, Arm = 173, Hand =278},
                    EndPosition = new RobotPosition{Root = -97, Arm = 132, Hand = 307},
                }
            },
            {
                "ArmA.LL1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 195, Arm = 195, Hand = 240},
                    EndPosition = new RobotPosition{Root = 203, Arm = 128, Hand = 298},
                }
            },
            {
                "ArmB.LL1",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,
                        Root = -13,
                        Arm = 165,
                        Hand = 478},
                    EndPosition = new RobotPosition{Root = -23, Arm = 232, Hand = 422},
                }
            },
            {
                "ArmA.LL2",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 436, Arm = 229, Hand = -34},
                    EndPosition = new RobotPosition{Root = 375, Arm = 256, Hand = 0},
                }
            },
            {
                "ArmB.LL2",
                new StationPosition
                {
                    StartPosition = new RobotPosition{X = 0,Root = 264, Arm = 146, Hand = 221},
                    EndPosition = new RobotPosition{Root = 242, Arm = 115, Hand =273},
                }
            }
        };

        /// <summary>
        /// Single-argument Subscription form with a dotted key and no second name, unlike the
        /// Disable flags above.
        /// </summary>
        [Subscription("Aligner1.IsEnable")]
        public bool Aligner1Enable { get; set; }

        /// <summary>
        /// Buffer has entries for both ArmA and ArmB in the StationPosition table.
        /// </summary>
        [Subscription("Buffer.IsEnable")]
        public bool BufferEnable { get; set; }

        /// <summary>
        /// No PMA key exists in StationPosition, so this flag has no matching arm geometry in this
        /// control.
        /// </summary>
        [Subscription("PMA.IsEnable")]
        public bool PMAEnable { get; set; }

        /// <summary>
        /// LP1 has entries for both arms in StationPosition. LP2 also has geometry there but has no
        /// IsEnable property in this class.
        /// </summary>
        [Subscription("LP1.IsEnable")]
        public bool LP1Enable { get; set; }
    }
}
