using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Torrozo.Core.Common.DeviceData;

namespace Torrozo.Core.UI.DeviceControl
{
    /// <summary>
    /// The signal tower: red, yellow, green and blue lamps and the buzzer, lit while DeviceData
    /// says they are on.
    /// </summary>
    public class AITSignalTower : UserControl
    {
        public static readonly DependencyProperty DeviceDataProperty =
            DependencyProperty.Register("DeviceData", typeof(AITSignalTowerData), typeof(AITSignalTower), new PropertyMetadata(null, (d, e) => ((AITSignalTower)d).Draw()));

        private readonly Ellipse _red = Lamp(), _yellow = Lamp(), _green = Lamp(), _blue = Lamp(), _buzzer = Lamp();

        public AITSignalTower()
        {
            var panel = new StackPanel();
            foreach (var lamp in new[] { _red, _yellow, _green, _blue, _buzzer })
                panel.Children.Add(lamp);
            Content = panel;
            Draw();
        }

        public AITSignalTowerData DeviceData
        {
            get { return (AITSignalTowerData)GetValue(DeviceDataProperty); }
            set { SetValue(DeviceDataProperty, value); }
        }

        private static Ellipse Lamp()
        {
            return new Ellipse { Width = 14, Height = 14, Margin = new Thickness(1), Stroke = Brushes.DimGray };
        }

        private void Draw()
        {
            var data = DeviceData ?? new AITSignalTowerData();
            _red.Fill = data.IsRedLightOn ? Brushes.Red : Brushes.DarkGray;
            _yellow.Fill = data.IsYellowLightOn ? Brushes.Yellow : Brushes.DarkGray;
            _green.Fill = data.IsGreenLightOn ? Brushes.LimeGreen : Brushes.DarkGray;
            _blue.Fill = data.IsBlueLightOn ? Brushes.DodgerBlue : Brushes.DarkGray;
            _buzzer.Fill = data.IsBuzzerOn ? Brushes.Orange : Brushes.DarkGray;
            _buzzer.ToolTip = "Buzzer";
        }
    }
}
