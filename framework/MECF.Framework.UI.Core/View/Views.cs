namespace Torrozo.Core.UI.View.Common
{
    /// <summary>
    /// A page of the main window.
    /// </summary>
    public interface IBaseView
    {
    }
}

namespace Torrozo.Core.UI.View.Frame
{
    /// <summary>
    /// The bar across the top of the main window.
    /// </summary>
    public interface ITopView
    {
        void SetTitle(string title);
    }
}
