/*
 * A buffer-station control that exposes the station's wafers as a bindable array. As a drop
 * target, it passes each drop to WaferDrag.DropOnStation together with its Station and a slot
 * number.
 */
using Torrozo.Core.Common;
using Torrozo.Sorter.UI.Controls;
using Torrozo.Sorter.UI.Controls.Common;
using MECF.Framework.Common.Equipment;
using System;
using System.Windows;
using System.Windows.Controls;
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
            // The Drop handler below is only raised while AllowDrop is true.
            AllowDrop = true;
            // A slot dragged onto this buffer makes it the target, at the slot dropped on (else 1).
            Drop += (s, e) => WaferDrag.DropOnStation(this, Station, (e.OriginalSource as FrameworkElement)?.DataContext is WaferInfo wafer ? wafer.SlotID : 1, e);
        }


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
        /// The default is Pm1, so a buffer whose Station is never set routes its drops to Pm1.
        /// </summary>
        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register("Station", typeof(ModuleName), typeof(Buffer), new PropertyMetadata(ModuleName.Pm1)); 

    }
}
