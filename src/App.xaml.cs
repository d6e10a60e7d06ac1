using System.Windows;
using MECF.Framework.UI.Core.Applications;
using SorterUI;
using Torrozo.Core.Util;

namespace EfemUI
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Singleton<UiApplication>.Instance.Initialize(new UiInstance());
        }
    }
}
