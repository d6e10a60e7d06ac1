using System.Windows.Media;

namespace MECF.Framework.UI.Core.Applications
{
    /// <summary>
    /// What the program tells the shell about itself.
    /// </summary>
    public interface IUiInstance
    {
        string LayoutFile { get; }
        string SystemName { get; }
        bool MaxSizeShow { get; }
        bool EnableAccountModule { get; }
        ImageSource MainIcon { get; }
    }

    public class UiApplication
    {
        public void Initialize(IUiInstance instance)
        {
        }

        public void Logoff()
        {
        }
    }
}
