using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MECF.Framework.UI.Core.Accounts;
using Torrozo.Core.UI.View.Frame;
using Torrozo.Core.Util;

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

    /// <summary>
    /// Starts the program: the log-in window when the account module is on, then the main window
    /// with the top view across the top and the pages of the layout file as menus of tabs.
    /// </summary>
    public class UiApplication
    {
        private IUiInstance _instance;
        private Window _mainWindow;

        public void Initialize(IUiInstance instance)
        {
            _instance = instance;
            ShowLogin();
        }

        /// <summary>
        /// Logs out, closes the main window and shows the log-in again; a new log-in opens a new
        /// main window with new views.
        /// </summary>
        public void Logoff()
        {
            Singleton<AccountClient>.Instance.Logoff();
            _mainWindow.Closed -= MainWindow_Closed;
            _mainWindow.Close();
            ShowLogin();
        }

        private void ShowLogin()
        {
            if (_instance.EnableAccountModule && new LoginWindow(_instance.SystemName).ShowDialog() != true)
                Application.Current.Shutdown();
            else
                ShowMainWindow();
        }

        private void ShowMainWindow()
        {
            var layout = UiLayout.Load(_instance.LayoutFile);
            var topView = (UIElement)CreateView(layout.TopView);
            (topView as ITopView)?.SetTitle(_instance.SystemName);
            var menus = new TabControl();
            foreach (var menu in layout.Menus)
            {
                var pages = new TabControl();
                foreach (var page in menu.Pages)
                    pages.Items.Add(new TabItem { Header = page.Title, Content = CreateView(page.View) });
                menus.Items.Add(new TabItem { Header = menu.Title, Content = pages });
            }
            var panel = new DockPanel();
            DockPanel.SetDock(topView, Dock.Top);
            panel.Children.Add(topView);
            panel.Children.Add(menus);

            _mainWindow = new Window
            {
                Title = _instance.SystemName,
                Icon = _instance.MainIcon,
                WindowState = _instance.MaxSizeShow ? WindowState.Maximized : WindowState.Normal,
                Content = panel,
            };
            _mainWindow.Closed += MainWindow_Closed;
            _mainWindow.Show();
        }

        /// <summary>
        /// Closing the main window ends the program (it shuts down only explicitly).
        /// </summary>
        private void MainWindow_Closed(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// A new instance of the view type of that full name, looked up in the loaded assemblies
        /// (the program's own among them).
        /// </summary>
        private static object CreateView(string typeName)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new TypeLoadException("View type not found: " + typeName);
            return Activator.CreateInstance(type);
        }
    }
}
