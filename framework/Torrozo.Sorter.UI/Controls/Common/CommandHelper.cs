/*
 * Attached properties let any element in XAML carry an operation name and a target as plain
 * strings. GetCommandItem reads both values from one element and packs them into a CommandItem;
 * either value is null if it was never set on that element.
 */
using System.Windows;

namespace Torrozo.Sorter.UI.Controls.Common
{
    /// <summary>
    /// An operation and its target, attached to the element that asks for it.
    /// </summary>
    public class CommandItem
    {
        public string CommandName { get; set; }
        public string Target { get; set; }
    }

    public static class CommandHelper
    {
        public static readonly DependencyProperty CommandNameProperty =
            DependencyProperty.RegisterAttached("CommandName", typeof(string), typeof(CommandHelper), new PropertyMetadata(null));

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.RegisterAttached("Target", typeof(string), typeof(CommandHelper), new PropertyMetadata(null));

        public static string GetCommandName(DependencyObject element) => (string)element.GetValue(CommandNameProperty);
        public static void SetCommandName(DependencyObject element, string value) => element.SetValue(CommandNameProperty, value);
        public static string GetTarget(DependencyObject element) => (string)element.GetValue(TargetProperty);
        public static void SetTarget(DependencyObject element, string value) => element.SetValue(TargetProperty, value);

        /// <summary>
        /// Builds a new CommandItem on each call, so changing the returned item leaves the
        /// element's attached values as they were.
        /// </summary>
        public static CommandItem GetCommandItem(DependencyObject element)
        {
            return new CommandItem { CommandName = GetCommandName(element), Target = GetTarget(element) };
        }
    }
}
