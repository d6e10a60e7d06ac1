/*
 * Shows one servo motor axis in WPF, exposing a command and a device data object as dependency
 * properties for bindings. Both properties are flagged AffectsRender, so setting a new value
 * triggers a re-render. Typed input is limited to digits, dots and minus signs.
 */
using Torrozo.Core.Common;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.Util;
using MECF.Framework.Common.Account;
using MECF.Framework.Common.CommonData;
using MECF.Framework.Common.Device.Bases;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EfemUI.Controls
{
    /// <summary>
    /// Interaction logic for AITServoMotor.xaml
    /// </summary>
    public partial class AITServoMotor : UserControl
    {
        public static readonly DependencyProperty AxisCommandProperty = DependencyProperty.Register("AxisCommand",
            typeof(ICommand), typeof(AITServoMotor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));


        /// <summary>
        /// The default data object is built once here, so every instance without its own value
        /// shares that same object.
        /// </summary>
        public static readonly DependencyProperty DeviceDataProperty = DependencyProperty.Register("DeviceData",
            typeof(AITServoMotorData), typeof(AITServoMotor),
            new FrameworkPropertyMetadata(new AITServoMotorData(), FrameworkPropertyMetadataOptions.AffectsRender));


        public ICommand AxisCommand
        {
            get { return (ICommand)GetValue(AxisCommandProperty); }
            set { SetValue(AxisCommandProperty, value); }
        }

        public AITServoMotorData DeviceData
        {
            get { return (AITServoMotorData)GetValue(DeviceDataProperty); }
            set { SetValue(DeviceDataProperty, value); }
        }

        public AITServoMotor()
        {
            InitializeComponent();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
         }
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled keeps disallowed text out of the field.
            e.Handled = !IsTextAllowed(e.Text);
        }
        private static bool IsTextAllowed(string text)
        {
            // Matches any character other than a digit, dot or hyphen, so "12.5" passes and "1a"
            // fails; only the newly typed fragment is checked.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            return !regex.IsMatch(text);
        }
    }
}
