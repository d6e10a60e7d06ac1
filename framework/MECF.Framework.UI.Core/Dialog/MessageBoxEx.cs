using System.Windows;

namespace Torrozo.Core.UI.Dialog
{
    /// <summary>
    /// Message boxes for the RT's pop-up events, one per event level.
    /// </summary>
    public static class MessageBoxEx
    {
        public static void ShowError(string description, string explanation)
        {
            Show(description, explanation, "Error", MessageBoxImage.Error);
        }

        public static void ShowInfo(string description, string explanation)
        {
            Show(description, explanation, "Information", MessageBoxImage.Information);
        }

        public static void ShowWarning(string description, string explanation)
        {
            Show(description, explanation, "Warning", MessageBoxImage.Warning);
        }

        private static void Show(string description, string explanation, string caption, MessageBoxImage image)
        {
            string text = string.IsNullOrEmpty(explanation) ? description : description + "\n\n" + explanation;
            MessageBox.Show(text, caption, MessageBoxButton.OK, image);
        }
    }
}
