using System.Windows.Controls;
using System.Windows.Media;

namespace Torrozo.Core.UI.Control
{
    public enum MessageType
    {
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// The balloon shown for an RT notification: the message type and its text.
    /// </summary>
    public class MessageControl : UserControl
    {
        private readonly TextBlock _type = new TextBlock { FontWeight = System.Windows.FontWeights.Bold };
        private readonly TextBlock _text = new TextBlock { TextWrapping = System.Windows.TextWrapping.Wrap, MaxWidth = 300 };

        public MessageControl()
        {
            var panel = new StackPanel { Margin = new System.Windows.Thickness(8) };
            panel.Children.Add(_type);
            panel.Children.Add(_text);
            Content = new Border { Child = panel, Background = Brushes.WhiteSmoke, BorderBrush = Brushes.Gray, BorderThickness = new System.Windows.Thickness(1) };
        }

        public void SetMessage(MessageType type, string message)
        {
            _type.Text = type.ToString();
            _text.Text = message;
        }
    }
}
