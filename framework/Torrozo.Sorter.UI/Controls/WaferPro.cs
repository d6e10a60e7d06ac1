/*
 * Draws one slot as text inside a border. Refresh reads WaferItem and sets the text, the fill and
 * the frame colour from it. When WaferItem is replaced, the control moves its PropertyChanged
 * handler from the old wafer to the new one, so changes made on the wafer object itself also
 * redraw the slot.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Torrozo.Core.Common;

namespace Torrozo.Sorter.UI.Controls
{
    /// <summary>
    /// One slot: the wafer's ID on a fill that tells an empty slot from one holding a wafer, and a
    /// frame that shows whether the operator selected it.
    /// </summary>
    public class WaferPro : UserControl
    {
        public static readonly DependencyProperty WaferItemProperty =
            DependencyProperty.Register("WaferItem", typeof(WaferInfo), typeof(WaferPro), new PropertyMetadata(null, OnWaferItemChanged));

        private readonly Border _border = new Border { BorderThickness = new Thickness(2), Height = 18, Margin = new Thickness(1) };
        private readonly TextBlock _text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };

        public WaferPro()
        {
            _border.Child = _text;
            Content = _border;
            AllowDrop = true;
            Refresh();
        }

        public WaferInfo WaferItem
        {
            get { return (WaferInfo)GetValue(WaferItemProperty); }
            set { SetValue(WaferItemProperty, value); }
        }

        private static void OnWaferItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (WaferPro)d;
            // Unhooking the old wafer stops it from redrawing this slot after it has been
            // replaced, and drops the old wafer's reference to this control.
            if (e.OldValue is WaferInfo oldWafer)
                oldWafer.PropertyChanged -= self.Wafer_PropertyChanged;
            if (e.NewValue is WaferInfo newWafer)
                newWafer.PropertyChanged += self.Wafer_PropertyChanged;
            self.Refresh();
        }

        private void Wafer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // BeginInvoke queues Refresh on the control's own dispatcher thread, so a notice
            // raised on another thread never touches the controls directly.
            Dispatcher.BeginInvoke(new System.Action(Refresh));
        }

        private void Refresh()
        {
            var wafer = WaferItem;
            // A null wafer and a wafer with Status Empty both count as no wafer: blank text on a
            // WhiteSmoke fill. The frame is decided separately, so an empty slot whose wafer
            // IsChecked still gets a blue frame.
            bool hasWafer = wafer != null && wafer.Status != WaferStatus.Empty;
            _text.Text = hasWafer ? wafer.WaferID : "";
            _border.Background = hasWafer ? Brushes.LimeGreen : Brushes.WhiteSmoke;
            _border.BorderBrush = wafer != null && wafer.IsChecked ? Brushes.Blue : Brushes.LightGray;
        }
    }
}
