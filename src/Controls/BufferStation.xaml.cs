using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Torrozo.Core.Common;
using Torrozo.Sorter.UI.Controls;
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
            // Only the inner canvas binds to this control, so the outer DataContext stays
            // inherited and bindings placed on the control still work. This must follow
            // InitializeComponent, which creates root.
            root.DataContext = this;
            AllowDrop = true;
            Drop += BufferStation_Drop;
        }

        /// <summary>
        /// A slot dragged from a carrier is dropped on this buffer: the drag's option gets this
        /// station and the slot dropped on (slot 1 when the drop is not on a slot) as its target,
        /// and the drag data the EFEM picture that holds it; the slot control that started the drag
        /// goes on from there.
        /// </summary>
        private void BufferStation_Drop(object sender, DragEventArgs e)
        {
            var option = e.Data.GetData(typeof(WaferTransferOption)) as WaferTransferOption;
            if (option == null)
                return;
            option.ToStation = Station;
            option.ToSlot = (e.OriginalSource as FrameworkElement)?.DataContext is WaferInfo wafer ? wafer.SlotID : 1;
            DependencyObject picture = this;
            while (picture != null && !(picture is EFEMBase))
                picture = VisualTreeHelper.GetParent(picture);
            if (picture != null)
                e.Data.SetData(typeof(EFEMBase), picture);
        }

        /// <summary>
        /// No default is given, so Wafers is null until bound or set.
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
        /// The registered name must match the property spelling "RotateAngel" for XAML and bindings
        /// to resolve.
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
