/*
 * A WPF control for one buffer station that holds its wafers, its module name and a rotation as
 * dependency properties for its XAML to bind. Wafers dropped on it go to WaferDrag together with
 * its Station.
 */
using System.Windows;
using System.Windows.Controls;
using Torrozo.Core.Common;
using MECF.Framework.Common.Equipment;

namespace EfemUI.Controls
{
    /// <summary>
    /// BufferStation.xaml 的交互逻辑
    /// </summary>
    public partial class BufferStation : UserControl
    {
        public BufferStation()
        {
            InitializeComponent();
            // Only root points at this control, so the control's own inherited DataContext stays
            // intact and a parent's bindings on Wafers or Station still resolve.
            root.DataContext = this;
            // Without AllowDrop set, WPF never raises the Drop event handled below.
            AllowDrop = true;
            // A slot dragged onto this buffer makes it the target, at the slot dropped on (else 1).
            Drop += (s, e) => WaferDrag.DropOnStation(this, Station, (e.OriginalSource as FrameworkElement)?.DataContext is WaferInfo wafer ? wafer.SlotID : 1, e);
        }

        /// <summary>
        /// No default value is registered, so Wafers stays null until something sets or binds it.
        /// </summary>
        public static readonly DependencyProperty WafersProperty =
            DependencyProperty.Register("Wafers", typeof(WaferInfo[]), typeof(BufferStation));

        public WaferInfo[] Wafers
        {
            get
            {
                return (WaferInfo[])GetValue(WafersProperty);
            }
            set
            {
                SetValue(WafersProperty, value);
            }
        }


        /// <summary>
        /// An instance with no Station set reports drops as BM1A.
        /// </summary>
        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(BufferStation), new PropertyMetadata(ModuleName.BM1A));

        public ModuleName Station
        {
            get
            {
                return (ModuleName)GetValue(StationProperty);
            }
            set
            {
                SetValue(StationProperty, value);
            }
        }

        /// <summary>
        /// No validation or coercion is registered, so any int is accepted; the default is 0.
        /// </summary>
        public static readonly DependencyProperty RotateAngelProperty =
            DependencyProperty.Register("RotateAngel", typeof(int), typeof(BufferStation), new PropertyMetadata(0));

        public int RotateAngel
        {
            get
            {
                return (int)GetValue(RotateAngelProperty);
            }
            set
            {
                SetValue(RotateAngelProperty, value);
            }
        }
    }
}
