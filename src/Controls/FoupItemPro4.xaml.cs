namespace EfemUI.Controls
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using Torrozo.Sorter.Common;
    using Torrozo.Sorter.UI.Controls;
    using EfemUI.Dialog;
    using MECF.Framework.Common.Equipment;

    /// <summary>
    /// Interaction logic for FoupItemPro4.
    /// </summary>
    public partial class FoupItemPro4 : UserControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether frist chick.
        /// </summary>
        public bool FristChick { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="FoupItemPro4"/> class.
        /// </summary>
        public FoupItemPro4()
        {
            // InitializeComponent assigns the named elements root and Slot, so the DataContext
            // assignments must come after it.
            InitializeComponent();
            // Only the inner Border gets this control as its DataContext. The UserControl's own
            // DataContext stays inherited, so bindings set on this control in a parent view, such
            // as Slots="{Binding ...}", still resolve against the parent's data.
            this.root.DataContext = this;
            // This is a local value on the ItemsControl, so its Slots binding keeps pointing at
            // this control even if root's DataContext is later replaced.
            this.Slot.DataContext = this;
        }

        /// <summary>
        /// IsEnableTextMenu1.
        /// </summary>
        public static readonly DependencyProperty IsEnableTextMenu1Property =
            DependencyProperty.Register(
                nameof(IsEnableTextMenu1),
                typeof(bool),
                typeof(FoupItemPro4),
                new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether is enable text menu1.
        /// </summary>
        public bool IsEnableTextMenu1
        {
            get => (bool)this.GetValue(IsEnableTextMenu1Property);
            // XAML and bindings call SetValue directly and bypass these wrappers, so logic added
            // to a setter would not run for them. A property-changed callback in the metadata
            // would.
            set => this.SetValue(IsEnableTextMenu1Property, value);
        }

        /// <summary>
        /// IsShow property.
        /// </summary>
        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register(
                nameof(IsShow),
                typeof(bool),
                typeof(FoupItemPro4),
                new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether is show.
        /// </summary>
        public bool IsShow
        {
            get => (bool)this.GetValue(IsShowProperty);
            set => this.SetValue(IsShowProperty, value);
        }

        /// <summary>
        /// Slots property.
        /// </summary>
        public static readonly DependencyProperty SlotsProperty =
            DependencyProperty.Register(
                nameof(Slots),
                typeof(IEnumerable),
                typeof(FoupItemPro4),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// ShowSlotsIndex property.
        /// </summary>
        public static readonly DependencyProperty ShowSlotsIndexProperty =
            DependencyProperty.Register(
                nameof(ShowSlotsIndex),
                typeof(Visibility),
                typeof(FoupItemPro4),
                new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the show slots index.
        /// </summary>
        public Visibility ShowSlotsIndex
        {
            get => (Visibility)this.GetValue(ShowSlotsIndexProperty);
            set => this.SetValue(ShowSlotsIndexProperty, value);
        }

        /// <summary>
        /// FoupCount property
        /// </summary>
        public static readonly DependencyProperty FoupCountProperty =
            DependencyProperty.Register(
                nameof(FoupCount),
                typeof(int),
                typeof(FoupItemPro4),
                new PropertyMetadata(8));

        /// <summary>
        /// Use Carrier Count
        /// </summary>
        public int FoupCount
        {
            // Defaults to 8. It has no callback and is not read in this class.
            get => (int)this.GetValue(FoupCountProperty);
            set => this.SetValue(FoupCountProperty, value);
        }

        /// <summary>
        /// ShowControl property
        /// </summary>
        public static readonly DependencyProperty ShowControlProperty =
            DependencyProperty.Register(
                nameof(ShowControl),
                typeof(bool),
                typeof(FoupItemPro4),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Gets or sets a value indicating whether show control.
        /// </summary>
        public bool ShowControl
        {
            get => (bool)this.GetValue(ShowControlProperty);
            set => this.SetValue(ShowControlProperty, value);
        }

        /// <summary>
        /// Gets or sets the Slots.
        /// </summary>
        public IEnumerable Slots
        {
            // Null by default, and then the ItemsControl renders no slots. Each element becomes
            // the WaferItem of one WaferPro, and clicks read its Status and IsChecked.
            get => (IEnumerable)this.GetValue(SlotsProperty);
            set => this.SetValue(SlotsProperty, value);
        }

        /// <summary>
        /// SlotCount property
        /// </summary>
        public static readonly DependencyProperty SlotCountProperty =
            DependencyProperty.Register(
                nameof(SlotCount),
                typeof(int),
                typeof(FoupItemPro4),
                new PropertyMetadata(25));

        /// <summary>
        /// Gets or sets the slot count.
        /// </summary>
        public int SlotCount
        {
            // SlotCount has no change callback. The slot template hides the slots past it.
            get => (int)this.GetValue(SlotCountProperty);
            set => this.SetValue(SlotCountProperty, value);
        }

        /// <summary>
        /// Station property.
        /// </summary>
        public static readonly DependencyProperty StationProperty =
            DependencyProperty.Register(
                nameof(Station),
                typeof(ModuleName),
                typeof(FoupItemPro4),
                new PropertyMetadata(default(ModuleName)));

        /// <summary>
        /// Gets or sets the station.
        /// </summary>
        public ModuleName Station
        {
            // An unset Station holds default(ModuleName), the enum's zero member. It cannot be
            // told apart from that member being set explicitly.
            get => (ModuleName)this.GetValue(StationProperty);
            set => this.SetValue(StationProperty, value);
        }

        /// <summary>
        /// Title property
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                nameof(Title),
                typeof(string),
                typeof(FoupItemPro4),
                new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get => (string)this.GetValue(TitleProperty);
            set => this.SetValue(TitleProperty, value);
        }

        /// <summary>
        /// WaferTransferCommand property
        /// </summary>
        public static readonly DependencyProperty WaferTransferCommandProperty =
            DependencyProperty.Register(
                nameof(WaferTransferCommand),
                typeof(System.Windows.Input.ICommand),
                typeof(FoupItemPro4),
                new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the command to transfer wafer.
        /// </summary>
        public System.Windows.Input.ICommand WaferTransferCommand
        {
            // Both transfer commands hold what the owner binds, and a wafer drag runs them.
            get => (System.Windows.Input.ICommand)this.GetValue(WaferTransferCommandProperty);
            set => this.SetValue(WaferTransferCommandProperty, value);
        }

        /// <summary>
        /// WaferTransferOptionCommand property
        /// </summary>
        public static readonly DependencyProperty WaferTransferOptionCommandProperty =
            DependencyProperty.Register(
                nameof(WaferTransferOptionCommand),
                typeof(System.Windows.Input.ICommand),
                typeof(FoupItemPro4),
                new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the command to transfer wafer option.
        /// </summary>
        public System.Windows.Input.ICommand WaferTransferOptionCommand
        {
            get => (System.Windows.Input.ICommand)this.GetValue(WaferTransferOptionCommandProperty);
            set => this.SetValue(WaferTransferOptionCommandProperty, value);
        }

        /// <summary>
        /// CarrierMode Property.
        /// </summary>
        public static readonly DependencyProperty CarrierModeProperty =
            DependencyProperty.Register(
                nameof(CarrierMode),
                typeof(LoadPortCarrierMode),
                typeof(FoupItemPro4),
                new PropertyMetadata(LoadPortCarrierMode.Open));

        /// <summary>
        /// Gets or sets the CarrierType.
        /// </summary>
        public LoadPortCarrierMode CarrierMode
        {
            // Defaults to LoadPortCarrierMode.Open when the owner does not set or bind it.
            get => (LoadPortCarrierMode)this.GetValue(CarrierModeProperty);
            set => this.SetValue(CarrierModeProperty, value);
        }

        private WaferPro fristwafer, endwafer;

        /// <summary>
        /// lbItem_PreviewMouseLeftButtonDown.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void lbItem_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The EventSetter sits in a Style that targets WaferPro inside the item template, so
            // the sender is always the WaferPro of one slot and the cast holds.
            WaferPro item = (WaferPro)sender;
            // Slots whose wafer status is Empty cannot be selected, and clicks on them leave
            // IsChecked unchanged.
            if (item.WaferItem.Status != Torrozo.Core.Common.WaferStatus.Empty)
            {
                // Each press flips the selection, so a second click on the same slot clears it.
                // The event is not marked handled, so routing goes on to the WaferPro and its
                // MouseLeftButtonDown still fires.
                item.WaferItem.IsChecked = !item.WaferItem.IsChecked;
            }
        }

        /// <summary>
        /// lbItem_PreviewMouseMove.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void lbItem_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Pressing on a slot that holds a wafer and moving drags it. The slot or station it is
            // dropped on writes itself into the option as the target; then the view model and, for
            // a station, its EFEM picture choose what the transfer dialog offers, and it asks.
            this.fristwafer = (WaferPro)sender;
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && this.fristwafer.WaferItem.Status != Torrozo.Core.Common.WaferStatus.Empty)
                WaferDrag.Start(this.fristwafer, this.fristwafer.WaferItem, this.WaferTransferOptionCommand, this.Dialog_Closing);
        }

        /// <summary>
        /// UserControl_PreviewKeyDown.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            int key = System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key);
        }

        /// <summary>
        /// Slot_Drop.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void Slot_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // A slot dragged from this or another carrier becomes the target of the drag's
            // option here, unless this is the slot the drag came from.
            this.endwafer = (WaferPro)sender;
            WaferDrag.DropOnSlot(this.endwafer, e);
        }

        /// <summary>
        /// Dialog_Closing.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The transfer runs only when the operator closed the dialog with OK.
            var dialog = (WaferTransferDialog)sender;
            if (dialog.DialogResult == true)
                this.WaferTransferCommand.Execute(dialog.Option);
        }
    }
}
