/*
 * Builds one horizontal row per setting. The base constructor lays out the ScId label and the
 * feedback text; each subclass constructor then adds its own set-point editor and calls
 * AddSetButton, so the button always comes last. The feedback text binds by the name "ScFeedback",
 * which only the subclasses register, each with its own value type. The base reads the subclass's
 * set point through the SetPointProperty override, so a click on Set runs Command with a
 * two-element array: the ScId and the set point's current value.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Torrozo.Sorter.UI.Controls
{
    /// <summary>
    /// One setting: its ScId, the value read back (ScFeedback), an editable set point and a Set
    /// button that runs Command with { ScId, ScSetPoint }.
    /// </summary>
    public abstract class AITScRow : UserControl
    {
        /// <summary>
        /// The key shown in the first column and sent as the first element of the Command array;
        /// null until it is set.
        /// </summary>
        public static readonly DependencyProperty ScIdProperty =
            DependencyProperty.Register("ScId", typeof(string), typeof(AITScRow), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(AITScRow), new PropertyMetadata(null));

        /// <summary>
        /// Shared by both constructors: the base adds the label and feedback first, then the
        /// subclass adds its editor and button, so the children follow the order in which the
        /// constructors run.
        /// </summary>
        protected readonly StackPanel Panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };

        protected AITScRow()
        {
            var id = new TextBlock { Width = 260, VerticalAlignment = VerticalAlignment.Center };
            // Source = this makes the row read its own properties, whatever DataContext it
            // inherits from the page.
            id.SetBinding(TextBlock.TextProperty, new Binding("ScId") { Source = this });
            var feedback = new TextBlock { Width = 80, VerticalAlignment = VerticalAlignment.Center };
            // The path is resolved on the row's runtime type, so the ScFeedback that each subclass
            // registers fills this text.
            feedback.SetBinding(TextBlock.TextProperty, new Binding("ScFeedback") { Source = this });
            Panel.Children.Add(id);
            Panel.Children.Add(feedback);
            Content = Panel;
        }

        public string ScId
        {
            get { return (string)GetValue(ScIdProperty); }
            set { SetValue(ScIdProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Must run after the subclass has added its editor, so that the button sits to its right.
        /// ScId and the set point are read when the button is clicked, so the array carries what
        /// the row shows at that moment. With no Command bound, a click does nothing.
        /// </summary>
        protected void AddSetButton()
        {
            var button = new Button { Content = "Set", Width = 60, Margin = new Thickness(4, 0, 0, 0) };
            button.Click += (s, e) => Command?.Execute(new object[] { ScId, GetValue(SetPointProperty) });
            Panel.Children.Add(button);
        }

        /// <summary>
        /// Lets AddSetButton read the set point without knowing its type. For example, a bool row
        /// that is checked sends { ScId, true }, with the bool boxed as an object.
        /// </summary>
        protected abstract DependencyProperty SetPointProperty { get; }
    }

    public class AITScBoolRow : AITScRow
    {
        public static readonly DependencyProperty ScFeedbackProperty =
            DependencyProperty.Register("ScFeedback", typeof(bool), typeof(AITScBoolRow), new PropertyMetadata(false));

        /// <summary>
        /// BindsTwoWayByDefault makes a binding set on ScSetPoint from outside carry the operator's
        /// edits back to its source without stating a Mode.
        /// </summary>
        public static readonly DependencyProperty ScSetPointProperty =
            DependencyProperty.Register("ScSetPoint", typeof(bool), typeof(AITScBoolRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public AITScBoolRow()
        {
            var setPoint = new CheckBox { Width = 80, VerticalAlignment = VerticalAlignment.Center };
            setPoint.SetBinding(ToggleButton.IsCheckedProperty, new Binding("ScSetPoint") { Source = this, Mode = BindingMode.TwoWay });
            Panel.Children.Add(setPoint);
            AddSetButton();
        }

        public bool ScFeedback
        {
            get { return (bool)GetValue(ScFeedbackProperty); }
            set { SetValue(ScFeedbackProperty, value); }
        }

        public bool ScSetPoint
        {
            get { return (bool)GetValue(ScSetPointProperty); }
            set { SetValue(ScSetPointProperty, value); }
        }

        protected override DependencyProperty SetPointProperty => ScSetPointProperty;
    }

    public class AITScDoubleRow : AITScRow
    {
        public static readonly DependencyProperty ScFeedbackProperty =
            DependencyProperty.Register("ScFeedback", typeof(double), typeof(AITScDoubleRow), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ScSetPointProperty =
            DependencyProperty.Register("ScSetPoint", typeof(double), typeof(AITScDoubleRow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public AITScDoubleRow()
        {
            var setPoint = new TextBox { Width = 80 };
            // InvariantCulture makes the text parse and print with '.' as the decimal point
            // whatever the UI culture, so "1.5" becomes 1.5. Text that does not parse as a double
            // is not written back, and ScSetPoint keeps its last value.
            setPoint.SetBinding(TextBox.TextProperty, new Binding("ScSetPoint") { Source = this, Mode = BindingMode.TwoWay, ConverterCulture = CultureInfo.InvariantCulture });
            Panel.Children.Add(setPoint);
            AddSetButton();
        }

        public double ScFeedback
        {
            get { return (double)GetValue(ScFeedbackProperty); }
            set { SetValue(ScFeedbackProperty, value); }
        }

        public double ScSetPoint
        {
            get { return (double)GetValue(ScSetPointProperty); }
            set { SetValue(ScSetPointProperty, value); }
        }

        protected override DependencyProperty SetPointProperty => ScSetPointProperty;
    }
}
