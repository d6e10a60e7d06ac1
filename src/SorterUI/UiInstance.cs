/*
 * Supplies the fixed settings the UI framework reads through IUiInstance: a version string from
 * the application's config file, a layout path built from it, the system name, window and account
 * flags, and the main icon.
 */
using Torrozo.Common.Util;
using MECF.Framework.UI.Core.Applications;
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace SorterUI
{
    class UiInstance : IUiInstance
    {
        public string VersionNumber
        {
            get
            {
                var result = ConfigurationManager.AppSettings["VersionNumber"].ToString();
                return result;
            }
        }
        /// <summary>
        /// For a VersionNumber of 1.0 this gives the config directory followed by
        /// 2LPJetUILayout-1.0.xml.
        /// </summary>
        public string LayoutFile { get { return PathManager.GetCfgDir() + "2LPJetUILayout-"+ VersionNumber+ ".xml"; } }
        public string SystemName { get { return "EfemUI"; } }
        public bool MaxSizeShow { get; } = true;
        public bool EnableAccountModule { get { return true; } }
        public ImageSource MainIcon { get { return new BitmapImage(new Uri("pack://application:,,,/EfemUI;component/Resources/TorrozoSorterUI.ico")); } }
    }
}
