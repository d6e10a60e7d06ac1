using Torrozo.Core.Common;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
using MECF.Framework.Common.Equipment;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace EfemUI.Controls
{
    /// <summary>
    /// Interaction logic for Buffer.xaml
    /// </summary>
    public partial class Buffer : UserControl
    {
        public Buffer()
        {
            InitializeComponent();
            AllowDrop = true;
            Drop += Buffer_Drop;
        }

        /// <summary>
        /// A slot dragged from a carrier is dropped on this buffer: the drag's option gets this
        /// station and the slot dropped on (slot 1 when the drop is not on a slot) as its target,
        /// and the drag data the EFEM picture that holds it; the slot control that started the drag
        /// goes on from there.
        /// </summary>
        private void Buffer_Drop(object sender, DragEventArgs e)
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
        /// One entry per slot shown in the buffer view; null until bound.
        /// </summary>
        public WaferInfo[] Wafers
        {
            get { return (WaferInfo[])GetValue(WafersProperty); }
            set { SetValue(WafersProperty, value); }
        }

        public static readonly DependencyProperty WafersProperty =
            DependencyProperty.Register("Wafers", typeof(WaferInfo[]), typeof(Buffer), new PropertyMetadata(null)); 


        public ModuleName Station
        {
            get { return (ModuleName)GetValue(StationProperty); }
            set { SetValue(StationProperty, value); }
        }

        /// <summary>
        /// Pm1 is used until a binding supplies a station.
        /// </summary>
        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(Buffer), new PropertyMetadata(ModuleName.Pm1)); 

    }
}
